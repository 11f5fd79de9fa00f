/*
 * Adapts an ONVIF camera or encoder to the IDevice interface. Public calls record per-channel
 * requests under a shared lock, and a dedicated configuration thread turns them into configured
 * DeviceChannel objects and RTSP transport settings. SetDeviceConfig builds the Device and its
 * optional event monitor, and SetConfigData and ActivateChannel mark channels for update. The
 * worker wakes on an AutoResetEvent or a retry timestamp, configures one due channel at a time and
 * publishes an unchanging DeviceConfig snapshot. PTZ, edge-recording, imaging and network commands
 * read that snapshot through the Execute helpers. Notification XML from the pull-point monitor or
 * the RTSP metadata stream is matched against per-channel handlers and forwarded as DeviceEvents,
 * or buffered for a limited collection window.
 */
using HtmlAgilityPack;
using Ri.Plugins;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Caching;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Threading;
using System.Timers;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using CYNOTECManagedDevices.Onvif.Clients;
using CYNOTECManagedDevices.Onvif.Events;
using CYNOTECManagedDevices.Serialization;
using CYNOTECManagedDevices.Serialization.Data;
using Wcf.DataContracts.Xsd;
using Wcf.MessageContracts.Onvif;
using Wcf.MessageContracts.Onvif.Ver10.DeviceIO;
using Wcf.MessageContracts.Onvif.Ver10.Media;
using DeviceMessages = Wcf.MessageContracts.Onvif.Ver10.Device;
using Message = CYNOTECManagedDevices.Serialization.Data.Message;
using DigitalInput = CYNOTECManagedDevices.Serialization.Data.DigitalInput;
using VideoEncoderConfiguration = CYNOTECManagedDevices.Serialization.Data.VideoEncoderConfiguration;

namespace CYNOTECManagedDevices.Onvif
{
    /// <summary>
    /// State shared between caller threads and the configuration thread (_channels, _device,
    /// _eventMonitor, _isTerminated, the Channel flags) is guarded by _configLock. The worker
    /// publishes its results through the volatile _config snapshot, so readers of configured
    /// channels need no lock. Most public methods first call CheckTerminated and throw
    /// OnvifException once Terminate has run.
    /// </summary>
    public class DeviceOnvif : IDevice
    {
        /// <summary>
        /// Caller-side record of one channel, kept in _channels and changed only under _configLock.
        /// IsUpdateRequested and Reset are requests that the worker consumes in
        /// UpdateDeviceAndWorkItems. CancellationTokenSource is set by ActivateChannel(true) and
        /// cleared by ActivateChannel(false). SetConfigData, SetDeviceConfig and the others replace
        /// it only when it is already set, and replacing it cancels any work still running with the
        /// old token.
        /// </summary>
        private class Channel
        {
            public CancellationToken CancellationToken
            {
                get
                {
                    // Falls back to CancellationToken.None while no source exists, so an inactive
                    // channel's token never reports cancellation.
                    return CancellationTokenSource?.Token ?? CancellationToken.None;
                }
            }

            public CancellationTokenSource CancellationTokenSource { get; set; }

            public ChannelConfig ChannelConfig { get; set; }

            public bool IsActive { get; set; }

            public bool IsMonitored { get; set; }

            public bool IsUpdateRequested { get; set; }

            public bool Reset { get; set; }

            public TransportConfigRtsp TransportConfigRtsp { get; set; }

            /// <summary>
            /// Set when the worker turns the channel into a work item and cleared only by
            /// ResetChannelConfigurationStatus after a successful pass; while it is set,
            /// CheckConfiguration queues nothing for the channel.
            /// </summary>
            public bool IsConfiguring { get; set; }
        }

        /// <summary>
        /// Unchanging snapshot of the configuration text the host sent for one channel. The text is
        /// parsed once into four sections and hashed, so the worker and QuickStart compare it with
        /// a saved ChannelState by DataHash rather than by content. The second constructor copies
        /// everything but State, which lets HandleChannelStateUpdate record a new serialized state
        /// without parsing again.
        /// </summary>
        internal class ChannelConfig
        {
            public ChannelConfig(int id, string data = null, bool isAudioEnabled = false, string state = null)
            {
                Id = id;
                Data = data;
                // All four sections are read from the same text by feature key;
                // CreateEffectiveChannelConfiguration later replaces a missing section with
                // device-derived defaults.
                ChannelConfiguration = new ChannelConfiguration(
                    onvifConfiguration: ConfigSerializer.Default.GetElement<OnvifConfiguration>(data, DeviceModelFeature.ChannelOnvif),
                    rtspConfiguration: ConfigSerializer.Default.GetElement<RtspConfiguration>(data, DeviceModelFeature.ChannelRtsp),
                    edgeConfiguration: ConfigSerializer.Default.GetElement<EdgeConfiguration>(data, DeviceModelFeature.ChannelEdge),
                    messageHandlersConfiguration: ConfigSerializer.Default.GetElement<EventsConfiguration>(data, DeviceModelFeature.ChannelEvents));
                // This hash is stored in ChannelState.DataHash, and a saved state is reused only
                // while the config text still produces the same value.
                DataHash = Utils.ComputeSha256Hash(data);
                IsAudioEnabled = isAudioEnabled;
                State = state;
            }

            public ChannelConfig(ChannelConfig channelConfig, string state)
            {
                Id = channelConfig.Id;
                Data = channelConfig.Data;
                ChannelConfiguration = channelConfig.ChannelConfiguration;
                DataHash = channelConfig.DataHash;
                IsAudioEnabled = channelConfig.IsAudioEnabled;
                State = state;
            }

            private string Data { get; }

            public string DataHash { get; }

            public ChannelConfiguration ChannelConfiguration { get; }

            public int Id { get; }

            public bool IsAudioEnabled { get; }

            public string State { get; }
        }

        /// <summary>
        /// Snapshot of the device and its configured channels, published by the worker through
        /// _config. The worker always passes a freshly copied dictionary, so a snapshot already
        /// handed out does not gain or lose channels.
        /// </summary>
        private class DeviceConfig
        {
            /// <summary>
            /// Empty snapshot with no device and no channels, used at startup and whenever a null
            /// snapshot is set, so readers of _config never get null.
            /// </summary>
            public static readonly DeviceConfig Default = new DeviceConfig(null, new Dictionary<int, DeviceChannel>());

            public DeviceConfig(Device device, IReadOnlyDictionary<int, DeviceChannel> channels)
            {
                Device = device;
                Channels = channels;
            }

            public IReadOnlyDictionary<int, DeviceChannel> Channels { get; }

            public Device Device { get; }
        }

        /// <summary>
        /// Pending configuration pass for one channel in WorkerState.WorkItems. TimeStamp is the
        /// Timestamp value at which the item becomes due, and Delay grows after each failure to
        /// space out retries. CancellationToken is the channel's token at the time the item was
        /// created, so replacing the channel's source retires the item.
        /// </summary>
        private class WorkItem
        {
            public CancellationToken CancellationToken { get; set; }

            public ChannelConfig ChannelConfig { get; set; }

            /// <summary>
            /// Each work item gets its own backoff object, so an item created after a config change
            /// starts again from the shortest retry interval.
            /// </summary>
            public Delay Delay { get; } = GetDelayForWorkItem();

            public TimeSpan TimeStamp { get; set; }
        }

        /// <summary>
        /// Lets plugins raise events, channel errors and log entries through the owning device.
        /// Events and errors go to the host's handler when one was given, and log entries are
        /// written inside the device's log scope for the given channel.
        /// </summary>
        private class OnvifPluginCallback : IOnvifPluginCallBack
        {
            private readonly DeviceOnvif _device;

            public OnvifPluginCallback(DeviceOnvif device)
            {
                _device = device;
            }

            public void ProcessEvents(int channelId, DeviceEvents deviceEvents)
            {
                _device._eventHandler?.OnDeviceEvent(channelId, deviceEvents);
            }

            public void OnChannelError(int channel, int errorCode, string description)
            {
                _device._eventHandler?.OnChannelError(channel, errorCode, description);
            }

            public void Log(int channelId, Logging.LogLevel level, Exception exception, string message)
            {
                using (Logger.Default.BeginScope(_device.GetLogScope(channelId)))
                {
                    Logger.Default.Log(level, exception, message);
                }
            }
        }

        /// <summary>
        /// Keys for the per-Context cache. The profiles key is re-added with the device key listed
        /// as its dependency, and ResetDevice resets the device entry first and then the profiles
        /// entry.
        /// </summary>
        internal static class CacheId
        {
            public static readonly Func<string> Device = () => "Device";

            public static readonly Func<string> Profiles = () => "Profiles";

            public static void ResetDevice(Context context)
            {
                Logger.Default.LogTrace();
                context.RemoveFromCache(Device.Invoke());
                // The entry is removed and then added back with DateTimeOffset.MaxValue as its
                // end, so the key exists again right after the reset and ResetProfiles can name it
                // as a dependency.
                context.UpdateCache(Device.Invoke(), DateTimeOffset.Now, DateTimeOffset.MaxValue);

                ResetProfiles(context);
            }

            public static void ResetProfiles(Context context)
            {
                context.RemoveFromCache(Profiles.Invoke());
                context.UpdateCache(Profiles.Invoke(), DateTimeOffset.Now, DateTimeOffset.MaxValue, new[] { Device.Invoke() });
            }
        }

        /// <summary>
        /// State owned only by the configuration thread: the snapshot it last published, pending
        /// work items by channel id, the channels it has configured, the device it works against
        /// and the time of the next clock check. InitializeWorkerState rebuilds it whenever the
        /// worker loop restarts after an error, with Device null, so the first cycle picks up the
        /// current device and requests a reset.
        /// </summary>
        private class WorkerState
        {
            public DeviceConfig Config { get; set; } = DeviceConfig.Default;

            public Dictionary<int, WorkItem> WorkItems { get; } = new Dictionary<int, WorkItem>();

            public Dictionary<int, DeviceChannel> Channels { get; } = new Dictionary<int, DeviceChannel>();

            public TimeSpan TimeCheckTimeStamp { get; set; }

            public Device Device { get; set; }

            public bool IsResetRequested { get; set; }
        }

        /// <summary>
        /// Standard RTSP port, used when neither the channel config nor the device's stream URI
        /// gives a port.
        /// </summary>
        private const int RtspPort = 554;

        /// <summary>
        /// Interval between two checks of the device clock offset in HandleTimeCheck.
        /// </summary>
        private static readonly TimeSpan TimeCheckInterval = new TimeSpan(0, 0, 30);

        /// <summary>
        /// One-second tolerance. Clock offsets within it are not re-applied, and the edge recording
        /// window is widened by it on both sides.
        /// </summary>
        private static readonly TimeSpan TimeError = new TimeSpan(0, 0, 0, 1);

        /// <summary>
        /// Caller-side channel records by id. An entry is created the first time ActivateChannel,
        /// UpdateMonitoringStatus or SetConfigData names the id, and no entry is ever removed.
        /// Guarded by _configLock.
        /// </summary>
        private readonly Dictionary<int, Channel> _channels = new Dictionary<int, Channel>();

        private readonly object _configLock = new object();

        /// <summary>
        /// Runs ConfigurationThreadWorker until Terminate cancels _cts; Terminate then joins it.
        /// </summary>
        private readonly Thread _configurationThread;

        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        private readonly int _deviceId;

        /// <summary>
        /// Wakes the configuration thread early. It is set after every change that creates work;
        /// otherwise the worker sleeps until the nearest due time.
        /// </summary>
        private readonly AutoResetEvent _event = new AutoResetEvent(false);

        private readonly IDeviceEventHandler _eventHandler;

        /// <summary>
        /// Buffer of raw notification messages, filled while collection is on and read page by page
        /// through the GetMessages command.
        /// </summary>
        private readonly MessageCache _messageCache = new MessageCache();

        private readonly Model _model;

        /// <summary>
        /// One-shot timer (AutoReset false) that ends message collection when it elapses; each
        /// GetMessages call restarts it.
        /// </summary>
        private readonly System.Timers.Timer _notificationMessagesTimer;

        /// <summary>
        /// Set when any loaded plugin asks for RTSP metadata, which forces metadata relay on in
        /// every channel's transport.
        /// </summary>
        private readonly bool _pluginRtspMetadataSubscription;

        private readonly List<IOnvifDevicePlugin> _plugins = new List<IOnvifDevicePlugin>();

        /// <summary>
        /// Last requested continuous speed per channel. Each axis command changes one component and
        /// sends the combined vector. Guarded by locking the dictionary itself, and cleared when
        /// the device is replaced.
        /// </summary>
        private readonly Dictionary<int, PtzSpeed> _ptzSpeeds = new Dictionary<int, PtzSpeed>();

        /// <summary>
        /// Last snapshot published by the worker. It is volatile so callers on other threads read
        /// the newest reference without taking _configLock.
        /// </summary>
        private volatile DeviceConfig _config = DeviceConfig.Default;

        /// <summary>
        /// Current device, replaced by SetDeviceConfig and cleared by Terminate under _configLock;
        /// the worker compares it with its own copy to detect a change.
        /// </summary>
        private volatile Device _device;

        /// <summary>
        /// Source whose token was given to the current Device. It is cancelled and disposed when
        /// the device is replaced or terminated.
        /// </summary>
        private CancellationTokenSource _deviceCancellationTokenSource;

        /// <summary>
        /// True until the first GetEdgeRecordingData call that returns; only that call also runs
        /// the event search.
        /// </summary>
        private bool _edgeEvents = true;

        private DeviceEventMonitor _eventMonitor;

        /// <summary>
        /// True while the GetMessages collection window is open. It keeps the event monitor
        /// running, makes incoming messages go into the cache and turns metadata relay on.
        /// </summary>
        private volatile bool _isCollectingNotificationMessages;

        private bool _isTerminated;

        /// <summary>
        /// Ids of channels that are both active and monitored, plus -1 for edge messages when the
        /// set is not empty. UpdateMonitoring replaces the whole set at once, so readers can use it
        /// without a lock.
        /// </summary>
        private volatile ICollection<int> _monitoredChannels;

        /// <summary>
        /// Loads every plugin listed in the model's plugin configuration and then starts the
        /// configuration thread. A failure while loading a plugin is logged and rethrown, so no
        /// thread is started and no instance results.
        /// </summary>
        public DeviceOnvif(Model model, IDeviceEventHandler handler, int resourceId = 0, string resourceTitle = null)
        {
            _model = model;
            _eventHandler = handler;
            _deviceId = resourceId;

            OnvifLogger.StartLog(_deviceId);

            using (Logger.Default.BeginScope(GetLogScope()))
            {
                try
                {
                    if (model?.DataDict != null && model.DataDict.TryGetValue(DeviceModelFeature.DevicePlugins, out string pluginsJson)
                        && Serializer.Default.TryDeserialize(pluginsJson, out PluginsConfiguration pluginsConfiguration)
                        && pluginsConfiguration != null && pluginsConfiguration.Plugins != null)
                    {
                        var callback = new OnvifPluginCallback(this);
                        foreach (PluginConfiguration plugin in pluginsConfiguration.Plugins)
                        {
                            // Each plugin is loaded from Plugins/<name>/<name>.dll, relative to
                            // the folder of the executing assembly.
                            string pluginPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                            string path = Path.Combine(pluginPath, "Plugins", plugin.Name, plugin.Name + ".dll");
                            Logger.Default.LogInformation(() => "Load device plugin: " + path);
                            IOnvifDevicePlugin p = PluginLoader.Load<IOnvifPluginFactory>(path).CreateDevicePlugin(callback);
                            p.SetModel(model);
                            // One plugin asking for RTSP metadata is enough to turn relay on for
                            // every channel of this device.
                            if (p.GetServices().RtspMetadataSubscription)
                            {
                                _pluginRtspMetadataSubscription = true;
                            }

                            _plugins.Add(p);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Default.LogError(ex);
                    throw;
                }

                // The worker gets the token value rather than the source, so it never reads _cts
                // after Terminate has disposed it.
                var cancellationToken = _cts.Token;
                _configurationThread = new Thread(() => ConfigurationThreadWorker(cancellationToken))
                {
                    Name = $"ConfigThread [DeviceId={_deviceId}]"
                };
                _configurationThread.Start();

                // The collection window is two minutes, and the same value is returned to
                // GetMessages callers as Timeout.
                NotificationMessagesCollectionTimeout = TimeSpan.FromSeconds(120);
                _notificationMessagesTimer = new System.Timers.Timer(NotificationMessagesCollectionTimeout.TotalMilliseconds) { AutoReset = false };
                _notificationMessagesTimer.Elapsed += OnTimerElapsed;
            }
        }

        public TimeSpan NotificationMessagesCollectionTimeout { get; }

        /// <summary>
        /// Runs once per process before the first instance is used. The ServicePointManager
        /// callback it sets is process-wide and applies to every ServicePointManager-based HTTPS
        /// connection in the process, not only to this device.
        /// </summary>
        static DeviceOnvif()
        {
            ServicePointManager.ServerCertificateValidationCallback =
                new System.Net.Security.RemoteCertificateValidationCallback(
                    (sender, certification, chain, sslPolicyErrors) => true);

            OnvifLogger.Initialize();
        }

        /// <summary>
        /// Makes the main-stream profile's audio encoder configuration compatible; a channel
        /// without a main profile is left alone.
        /// </summary>
        private static void ApplyAudioEncoderConfiguration(Device device, DeviceChannel channel, Context context)
        {
            Logger.Default.LogTrace();
            string profileToken = channel.GetProfileToken(StreamKind.MainStream);
            if (profileToken == null) return;
            device.Client.SetCompatibleAudioEncoderConfiguration(profileToken, context);
        }

        /// <summary>
        /// Tries to attach audio output and decoder to the main-stream profile, then to the
        /// sub-stream profile, and reports which token succeeded. Any exception yields false with a
        /// null token, so audio output setup never fails a channel pass. On the false returns after
        /// the main token has been read, the out value is still the main token; ApplyConfiguration
        /// stores it whatever the result, and GetTransportConfigurationInternal checks the outputs
        /// again before using it.
        /// </summary>
        private static bool ApplyAudioOutputConfiguration(Device device, DeviceChannel channel, Context context, out string profileToken)
        {
            Logger.Default.LogTrace();
            try
            {
                string[] audioOutputs = device.Client.GetAudioOutputs(context);
                profileToken = channel.GetProfileToken(StreamKind.MainStream);
                if (profileToken == null) return false;
                if (audioOutputs == null) return false;
                if (audioOutputs.Length == 0) return false;
                // Output and decoder must both succeed on the same profile; if either fails on the
                // main profile, the sub-stream profile is tried.
                if (device.Client.SetupAudioOutput(profileToken, context) && device.Client.SetupAudioDecoder(profileToken, context))
                {
                    return true;
                }

                string subStreamProfileToken = channel.GetProfileToken(StreamKind.SubStream);

                if (subStreamProfileToken == null) return false;
                if (device.Client.SetupAudioOutput(subStreamProfileToken, context) && device.Client.SetupAudioDecoder(subStreamProfileToken, context))
                {
                    profileToken = subStreamProfileToken;
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                profileToken = null;
                return false;
            }
        }

        /// <summary>
        /// Applies only those parts named in configurationFlags that the channel has not already
        /// marked done, and marks each one afterwards. ConfigureChannel can pre-set the marks from
        /// a saved ChannelState, which lets a pass skip device writes. Example: asked for
        /// VideoEncoder|AudioEncoder on a channel that already has VideoEncoder, only the audio
        /// encoder step runs.
        /// </summary>
        private static void ApplyConfiguration(Device device, DeviceChannel channel, Context context, ConfigurationFlags configurationFlags)
        {
            Logger.Default.LogTrace($"{nameof(ApplyConfiguration)} channelId={channel.Id} {nameof(configurationFlags)}={configurationFlags} channel.ConfigurationFlags={channel.ConfigurationFlags}");
            // HasFlag is true only when every requested bit is already set, so a partial match
            // falls through to the checks for each flag below.
            if (channel.ConfigurationFlags.HasFlag(configurationFlags))
            {
                Logger.Default.LogDebug($"{nameof(ApplyConfiguration)} channelId={channel.Id}, {nameof(configurationFlags)}={configurationFlags}. All configuration flags are already set. No changes required.");
                return;
            }

            if (configurationFlags.HasFlag(ConfigurationFlags.VideoEncoder) && !channel.ConfigurationFlags.HasFlag(ConfigurationFlags.VideoEncoder))
            {
                Logger.Default.LogDebug($"{nameof(ApplyConfiguration)} channelId={channel.Id}. {nameof(ConfigurationFlags.VideoEncoder)} configuration update required.");
                ApplyVideoEncoderConfiguration(device, channel, context);
                // The mark is set even if a stream update failed, because
                // ApplyVideoEncoderConfiguration logs and swallows errors for each stream.
                channel.SetConfigurationFlag(ConfigurationFlags.VideoEncoder, true);
            }

            if (configurationFlags.HasFlag(ConfigurationFlags.AudioEncoder) && !channel.ConfigurationFlags.HasFlag(ConfigurationFlags.AudioEncoder))
            {
                Logger.Default.LogDebug($"{nameof(ApplyConfiguration)} channelId={channel.Id}. {nameof(ConfigurationFlags.AudioEncoder)} configuration update required.");
                ApplyAudioEncoderConfiguration(device, channel, context);
                channel.SetConfigurationFlag(ConfigurationFlags.AudioEncoder, true);
            }

            if (configurationFlags.HasFlag(ConfigurationFlags.AudioOutput) && !channel.ConfigurationFlags.HasFlag(ConfigurationFlags.AudioOutput))
            {
                Logger.Default.LogDebug($"{nameof(ApplyConfiguration)} channelId={channel.Id}. {nameof(ConfigurationFlags.AudioOutput)} configuration update required.");
                ApplyAudioOutputConfiguration(device, channel, context, out string profileToken);
                // Marked done whether or not an output profile was found, so this channel object
                // does not search again.
                channel.SetConfigurationFlag(ConfigurationFlags.AudioOutput, true);
                channel.AudioOutputProfileToken = profileToken;
            }
        }

        /// <summary>
        /// Pushes the configured digital output modes to the device; without such configs nothing
        /// is sent.
        /// </summary>
        private static void ApplyDigitalOutputConfiguration(Device device, Context context)
        {
            if (device == null) throw new ArgumentNullException(nameof(device));

            var digitalOutputConfigs = device.DigitalOutputConfigs;
            if (digitalOutputConfigs == null) return;
            device.Client.SetDigitalOutputs(digitalOutputConfigs, context);
        }

        /// <summary>
        /// Writes the stored encoder settings to the main profile and then to the sub-stream
        /// profile. A stream without a profile token or encoder settings is skipped, and a failing
        /// stream is logged as a warning so the other still runs. Cancellation is checked outside
        /// the try before each stream, so it ends the method instead of being logged.
        /// </summary>
        private static void ApplyVideoEncoderConfiguration(Device device, DeviceChannel channel, Context context)
        {
            Logger.Default.LogTrace();
            StreamKind[] streamKinds = new[] { StreamKind.MainStream, StreamKind.SubStream };
            foreach (var streamKind in streamKinds)
            {
                context.CancellationToken.ThrowIfCancellationRequested();

                try
                {
                    VideoStreamConfiguration streamConfiguration = channel.GetVideoStreamConfiguration(streamKind);
                    if (streamConfiguration?.ProfileToken == null || streamConfiguration.VideoEncoderConfiguration == null) continue;
                    device.Client.SetVideoEncoderConfiguration(streamConfiguration.ProfileToken, streamConfiguration.VideoEncoderConfiguration, context);
                }
                catch (Exception ex)
                {
                    Logger.Default.LogWarning(ex);
                }
            }
        }

        /// <summary>
        /// Turns autofocus off on the main profile before starting a continuous focus move in the
        /// given direction. A channel without configuration returns silently.
        /// </summary>
        private static void ContinuousFocus(Device device, DeviceChannel channel, double direction, Context context)
        {
            if (device == null) throw new ArgumentNullException(nameof(device));

            if (channel == null) throw new ArgumentNullException(nameof(channel));

            if (channel.Configuration == null) return;

            device.Client.SetAutoFocus(channel.GetProfileToken(StreamKind.MainStream), false, context);
            device.Client.ContinousFocus(channel.GetProfileToken(StreamKind.MainStream), direction, context);
        }

        /// <summary>
        /// Moves with the requested speed combined, through PtzSpeed's multiplication operator,
        /// with the continuous speed the device reports for the main profile. Nothing is sent when
        /// either the requested speed or the device speed is empty.
        /// </summary>
        private static void ContinuousMove(Device device, DeviceChannel channel, PtzSpeed ptzSpeed, Context context)
        {
            if (device == null) throw new ArgumentNullException(nameof(device));

            if (channel == null) throw new ArgumentNullException(nameof(channel));

            if (channel.Configuration == null) return;
            if (ptzSpeed.IsEmpty) return;

            PtzSpeed continousPtzSpeed = device.Client.GetContinousPtzSpeed(channel.GetProfileToken(StreamKind.MainStream), context);
            if (continousPtzSpeed.IsEmpty) return;

            device.Client.ContinuousMove(
                channel.GetProfileToken(StreamKind.MainStream),
                continousPtzSpeed * ptzSpeed,
                context);
        }

        /// <summary>
        /// Measures the device clock offset and overwrites the client's stored offset only when the
        /// two differ by more than TimeError. Example: stored 2000 ms and measured 2600 ms differ
        /// by 600 ms, so the stored value stays; measured 3500 ms differs by 1500 ms and is
        /// applied. A null measurement changes nothing.
        /// </summary>
        private static void CheckTimeOffset(Device device, CancellationToken cancellationToken)
        {
            Logger.Default.LogTrace();
            var timeOffset = device.Client.GetDeviceTimeOffset(cancellationToken);
            if (timeOffset != null)
            {
                var offset = device.Client.GetTimeOffset();
                if (Math.Abs(timeOffset.Value.TotalMilliseconds - offset.TotalMilliseconds) > TimeError.TotalMilliseconds)
                {
                    Logger.Default.LogDebug("{0} {1}", nameof(device.Client.SetTimeOffset), timeOffset);
                    device.Client.SetTimeOffset(timeOffset.Value);
                }
            }
        }

        /// <summary>
        /// Only ChannelCount is filled in: the number of video source configurations, or -1 when
        /// the query throws, so a failure can be told from zero channels.
        /// </summary>
        private static DeviceConfigurationData GetConfigurationData(Device device, Context context, DeviceConfigurationFlags flags)
        {
            var data = new DeviceConfigurationData();
            if (flags.HasFlag(DeviceConfigurationFlags.ChannelCount))
            {
                try
                {
                    var channelCount = device.Client.GetVideoSourceConfigurations(context).Count;
                    data.ChannelCount = channelCount;
                }
                catch
                {
                    data.ChannelCount = -1;
                }
            }

            return data;
        }

        /// <summary>
        /// Builds the per-channel data for each requested flag: option JSON, digital outputs and
        /// inputs, audio sources, and VCA rule definitions taken from the device and from the
        /// channel's enabled custom events.
        /// </summary>
        private static ConfigurationData GetConfigurationData(Device device, DeviceChannel channel, Model model, Context context, CYNOTECManagedDevices.ConfigurationFlags flags)
        {
            var data = new ConfigurationData();
            if (flags.HasFlag(CYNOTECManagedDevices.ConfigurationFlags.Configuration))
            {
                var options = GetChannelConfigurationOptions(device, channel.Id, model, context);
                data.Configuration = GetConfigurationJson(options);
            }

            if (flags.HasFlag(CYNOTECManagedDevices.ConfigurationFlags.DigitalOutput))
            {
                data.DigitalOutputs = device.Client.GetDigitalOutputs(context);
            }

            if (flags.HasFlag(CYNOTECManagedDevices.ConfigurationFlags.DigitalOutput))
            {
                // Inputs are listed only when the device reports at least one, and each is marked
                // as able to report its state.
                if (device.Client.GetDigitalInputCount(context) > 0)
                {
                    var digitalInputs = device.Client.GetDigitalInputs(context);
                    var digitalInputList = digitalInputs?.Select(digitalInput => new DigitalInput { Token = digitalInput.token, IsStateSupported = true }).ToList();
                    data.DigitalInputs = digitalInputList;
                }
            }

            if (flags.HasFlag(CYNOTECManagedDevices.ConfigurationFlags.AudioInput))
            {
                var audioInputs = device.Client.GetAudioSources(context);
                if (audioInputs != null)
                {
                    data.AudioInputs = audioInputs.Select(x => new AudioInput() { Id = x }).ToList();
                }
            }

            if (flags.HasFlag(CYNOTECManagedDevices.ConfigurationFlags.MessageHandlers))
            {
                // Rule definitions from the device come first. A null list becomes an empty one so
                // that enabled custom events, and later plugin rules, can be appended.
                data.VcaRuleDefs = device.Client.GetVcaRuleDefs(context)?.ToList() ?? new List<VcaRuleDef>();
                if (channel.Configuration.EventsConfiguration?.Events != null)
                {
                    data.VcaRuleDefs.AddRange(channel.Configuration.EventsConfiguration.Events.Where(x => x.IsEnabled).Select(x =>
                        new VcaRuleDef()
                        {
                            Id = x.Uid,
                            Title = x.Name,
                        }));
                }
            }

            return data;
        }

        /// <summary>
        /// Maps authentication failures to UnauthorizedException: a WebException whose HTTP
        /// response is 401, or a FaultException with an unauthorized fault code. Any other
        /// exception, or an error while inspecting one, returns the same object, which the Execute
        /// helpers then rethrow unchanged.
        /// </summary>
        private static Exception ProcessException(Exception e)
        {
            try
            {
                if (e is WebException webException)
                {
                    return (webException.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized ? new UnauthorizedException() : e;
                }

                if (e is FaultException faultException)
                {
                    return MessageFaultHelper.IsUnauthorized(faultException.Code) ? new UnauthorizedException() : e;
                }

                return e;
            }
            catch
            {
                return e;
            }
        }

        /// <summary>
        /// Copies the three flags from the options' default entry; GetEdgeConfigurationOptions
        /// makes sure that entry exists and all three flags have values.
        /// </summary>
        private static EdgeConfiguration CreateDefaultEdgeConfiguration(EdgeConfigurationOptions edgeConfigurationOptions)
        {
            return new EdgeConfiguration
            {
                AdjustTime = edgeConfigurationOptions.DefaultEdgeConfiguration.AdjustTime,
                TrustTimestamp = edgeConfigurationOptions.DefaultEdgeConfiguration.TrustTimestamp,
                RateControl = edgeConfigurationOptions.DefaultEdgeConfiguration.RateControl,
            };
        }

        /// <summary>
        /// Each RTSP option gets its default only where the options say it is supported; the rest
        /// stay null, so GetTransportConfigurationInternal falls back to its own defaults.
        /// </summary>
        private static RtspConfiguration CreateDefaultRtspConfiguration(RtspConfigurationOptions rtspConfigurationOptions)
        {
            return new RtspConfiguration
            {
                UsePortForDescribe = rtspConfigurationOptions.HasUsePortForDescribe ? rtspConfigurationOptions.DefaultUsePortForDescribe : null,
                AddAcceptHeaderForDescribe = rtspConfigurationOptions.HasAddAcceptHeaderForDescribe ? rtspConfigurationOptions.DefaultAddAcceptHeaderForDescribe : null,
                JpegDimensionOverflow = rtspConfigurationOptions.HasJpegDimensionOverflow ? rtspConfigurationOptions.DefaultJpegDimensionOverflow : null,
                ProcessRtpExtensionData = rtspConfigurationOptions.HasProcessRtpExtensionData ? rtspConfigurationOptions.DefaultProcessRtpExtensionData : null,
            };
        }

        /// <summary>
        /// Completes a host-supplied channel configuration with device-derived defaults for each
        /// missing section. Without options the input is returned as it is, possibly null. The
        /// ONVIF section comes back null when no main-stream profile can be found.
        /// </summary>
        private static ChannelConfiguration CreateEffectiveChannelConfiguration(ChannelConfiguration channelConfiguration, ChannelConfigurationOptions channelConfigurationOptions)
        {
            if (channelConfigurationOptions == null)
            {
                return channelConfiguration;
            }

            var onvifConfiguration = GetEffectiveOnvifConfiguration(channelConfiguration?.OnvifConfiguration, channelConfigurationOptions.OnvifConfigurationOptions);
            var rtspConfiguration = GetEffectiveRtspConfiguration(channelConfiguration?.RtspConfiguration, channelConfigurationOptions.RtspConfigurationOptions);
            var edgeConfiguration = GetEffectiveEdgeConfiguration(channelConfiguration?.EdgeConfiguration, channelConfigurationOptions.EdgeConfigurationOptions);
            var messageHadlersConfiguration = GetEffectiveMessageHandlersConfiguration(channelConfiguration?.EventsConfiguration, channelConfigurationOptions.EventsConfigurationOptions);

            return new ChannelConfiguration(
                onvifConfiguration: onvifConfiguration,
                rtspConfiguration: rtspConfiguration,
                edgeConfiguration: edgeConfiguration,
                messageHandlersConfiguration: messageHadlersConfiguration);
        }

        /// <summary>
        /// The encoder settings are non-null but empty, so ApplyVideoEncoderConfiguration will
        /// still pass them on for this profile.
        /// </summary>
        private static VideoStreamConfiguration CreateVideoStreamConfiguration(string profileToken)
        {
            return new VideoStreamConfiguration
            {
                ProfileToken = profileToken,
                VideoEncoderConfiguration = new VideoEncoderConfiguration()
            };
        }

        /// <summary>
        /// A host-supplied RTSP section is kept whole; defaults are used only when the section is
        /// missing.
        /// </summary>
        private static RtspConfiguration GetEffectiveRtspConfiguration(RtspConfiguration rtspConfiguration, RtspConfigurationOptions rtspConfigurationOptions)
        {
            return rtspConfiguration ?? CreateDefaultRtspConfiguration(rtspConfigurationOptions);
        }

        /// <summary>
        /// Reads the current device under the lock; the result is null before SetDeviceConfig and
        /// after Terminate.
        /// </summary>
        internal Device GetDevice()
        {
            lock (_configLock)
            {
                return _device;
            }
        }

        /// <summary>
        /// Reads the device's options for the channel, merges them into the host configuration and
        /// builds a new DeviceChannel carrying the config hash and the given token. Throws
        /// OnvifException when the device has no video source configuration for this channel id,
        /// which the worker handles as a failed pass and retries.
        /// </summary>
        internal static DeviceChannel CreateChannel(Device device, ChannelConfig channelConfig, Model model, CancellationToken cancellationToken, Context context)
        {
            var options = GetChannelConfigurationOptions(device, channelConfig.Id, model, context);
            if (options == null || options.OnvifConfigurationOptions?.VideoSourceConfiguration?.Token == null)
            {
                throw new OnvifException("Video source is not found");
            }

            var channelConfiguration = CreateEffectiveChannelConfiguration(channelConfig.ChannelConfiguration, options);
            var deviceChannel = new DeviceChannel(channelConfig.Id, channelConfiguration, channelConfig.DataHash, cancellationToken);
            return deviceChannel;
        }

        /// <summary>
        /// Lists recordings stored on the device for this channel's profiles and merges them into
        /// one time span per recording token. It keeps the spans that overlap [from, till] after
        /// correcting for the device clock offset, and attaches a replay URI rewritten to the
        /// configured host and port. Returns null when the search or replay service is missing or
        /// the device reports no recordings.
        /// </summary>
        internal static EdgeRecordingData GetEdgeRecordingDataInternal(Device device, DeviceChannel channel, Context context, DateTime from, DateTime till, bool queryEvents = false)
        {
            SearchClient10 searchClient = device.Client.GetSearchClient10(context);

            if (searchClient == null)
            {
                Logger.Default.LogInformation("Search service is not available.");
                return null;
            }

            ReplayClient10 replayClient = device.Client.GetReplayClient10(context);

            if (replayClient == null)
            {
                Logger.Default.LogInformation("Replay service is not available.");
                return null;
            }

            if (replayClient.GetServiceCapabilities(context) == null)
            {
                Logger.Default.LogInformation("Replay service is not available.");
                return null;
            }

            var recordingSummary = searchClient.GetRecordingSummary(context);
            Logger.Default.LogInformation($"Recording summary: {recordingSummary?.NumberRecordings} recordings from {recordingSummary?.DataFrom} until {recordingSummary?.DataUntil}");

            if (recordingSummary == null || recordingSummary.NumberRecordings == 0)
            {
                return null;
            }

            // Each non-blank profile token is searched separately, asking for up to
            // NumberRecordings + 1 results. Example: a summary of 3 recordings asks for up to 4
            // results per token.
            RecordingInformation[] recordings = channel.GetProfileTokens()
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .SelectMany(profileToken => searchClient.GetRecordingSearchResults(profileToken, recordingSummary.NumberRecordings + 1, context))
                .ToArray();

            if (queryEvents)
            {
                try
                {
                    // A failure of the event search is traced and does not stop the recording
                    // list.
                    searchClient.GetEventSearchResults(recordings.Select(a => a.RecordingToken).Distinct().ToArray(), recordingSummary.DataFrom, recordingSummary.DataUntil, 40, context);
                }
                catch (Exception ex)
                {
                    Logger.Default.LogTrace(ex);
                }
            }

            // The same recording token can come back from several profiles, so grouping keeps the
            // earliest start and latest end across them. Entries missing either end are dropped.
            var tokenEpisodeRanges = recordings
                .Where(x => x.EarliestRecordingSpecified && x.LatestRecordingSpecified)
                .GroupBy(x => x.RecordingToken)
                .Select(x => new
				{
					RecordingToken = x.Key,
					EarliestRecording = x.Min(a => a.EarliestRecording),
					LatestRecording = x.Max(a => a.LatestRecording),
				});

			// Subtracted from device timestamps for the overlap test, and returned negated as
			// TimeOffset.
			TimeSpan previousTimeDifference = device.GetTimeDifference(context.CancellationToken);
			var edgeRecordingEvents = new List<EdgeRecordingEvent>();

			foreach (var tokenEpisodeRange in tokenEpisodeRanges)
			{
				// An episode is skipped only when it lies wholly outside the window widened by one
				// second. Example: from 10:00, till 11:00, time difference 0. An episode ending
				// 09:59:59.5 is kept, while one ending 09:59:58 is earlier than 09:59:59 and is
				// skipped.
				if (tokenEpisodeRange.LatestRecording - previousTimeDifference < from - TimeError ||
                    tokenEpisodeRange.EarliestRecording - previousTimeDifference > till + TimeError)
                {
                    continue;
                }

                var replayUri = replayClient.GetReplayUri(tokenEpisodeRange.RecordingToken, RtspStreamType.RtpUnicast, context);
                if (string.IsNullOrEmpty(replayUri))
                {
                    Logger.Default.LogInformation("Failed to get replay uri for {0}", tokenEpisodeRange.RecordingToken);
                    continue;
                }

                try
                {
                    // The host in the device's URI is replaced by the configured host. A positive
                    // edge Port wins; zero or unset takes the channel's RTSP transport port when
                    // known; a negative value keeps the URI's port. If the port is still not
                    // positive afterwards, the transport port is tried again.
                    var uriBuilder = new UriBuilder(new Uri(replayUri))
                    {
                        Host = device.NetworkConfig.Host
                    };
                    int port = channel.Configuration.EdgeConfiguration?.Port ?? 0;
                    if (port == 0)
                    {
                        uriBuilder.Port = channel.TransportConfigRtsp?.Port ?? uriBuilder.Port;
                    }
                    else if (port > 0)
                    {
                        uriBuilder.Port = port;
                    }

                    if (uriBuilder.Port <= 0)
                    {
                        uriBuilder.Port = channel.TransportConfigRtsp?.Port ?? uriBuilder.Port;
                    }

                    replayUri = uriBuilder.ToString();
                }
                catch (Exception ex)
                {
                    // When the URI cannot be parsed or rebuilt, the failure is logged and the
                    // unmodified replay URI is still returned.
                    Logger.Default.LogTrace(ex);
                    Logger.Default.LogWarning("Failed to update replay uri {0}", replayUri);
                }

                edgeRecordingEvents.Add(new EdgeRecordingEvent
                {
                    FromUtc = tokenEpisodeRange.EarliestRecording,
                    UntilUtc = tokenEpisodeRange.LatestRecording,
                    ReplayUri = replayUri,
                });
            }

            // With no matching episodes, DefaultIfEmpty yields one null, so Min and Max return
            // null and the requested bounds are used instead.
            var result = new EdgeRecordingData
            {
                FromUtc = edgeRecordingEvents.DefaultIfEmpty().Min(x => x?.FromUtc) ?? from,
                UntilUtc = edgeRecordingEvents.DefaultIfEmpty().Max(x => x?.UntilUtc) ?? till,
                Events = edgeRecordingEvents,
                TimeOffset = -previousTimeDifference,
            };

            Logger.Default.LogTrace(() => { return Serializer.Default.Serialize(result); });

            return result;
        }

        /// <summary>
        /// Builds the RTSP transport for a configured channel. Credentials come from the network
        /// config, RTP mode and auth options from the RTSP section, and the main stream's path and
        /// port from the device's stream URI, plus an optional sub stream, audio back-channel and
        /// edge replay flags. Main, sub-stream and audio hosts are always the configured device
        /// host, not the host in the URI.
        /// </summary>
        internal static TransportConfigRtsp GetTransportConfigurationInternal(Device device, DeviceChannel channel, Context context, ChannelConfig channelConfig)
        {
            RtspStreamType rtspStreamType = channel.Configuration.RtspConfiguration?.RtspStreamType ?? RtspStreamType.RtpUnicast;
            int channelPort = channel.Configuration.RtspConfiguration?.Port ?? -1;
            // A null channelConfig counts as audio enabled.
            bool isAudioEnabled = channelConfig?.IsAudioEnabled ?? true;
            // Options are OR-ed together. Basic auth replaces digest only when explicitly true,
            // and the Accept header is added unless explicitly false; it is the only option that
            // is on when unset.
            RtspOption rtspOptions = (channel.Configuration.RtspConfiguration?.UseBasicAuth == true ? RtspOption.BasicAuth : RtspOption.DigestAuth) |
                             (channel.Configuration.RtspConfiguration?.UsePortForDescribe == true ? RtspOption.UsePortForDescribe : RtspOption.None) |
                             ((channel.Configuration.RtspConfiguration?.AddAcceptHeaderForDescribe ?? true) ? RtspOption.AddAcceptHeaderForDescribe : RtspOption.None) |
                             (channel.Configuration.RtspConfiguration?.JpegDimensionOverflow == true ? RtspOption.JpegDimensionOverflow : RtspOption.None) |
                             (channel.Configuration.RtspConfiguration?.ProcessRtpExtensionData == true ? RtspOption.ProcessRtpExtensionData : RtspOption.None);

            var transport = new TransportConfigRtsp
            {
                Username = device.NetworkConfig.Username,
                Password = device.NetworkConfig.Password,
                RtpMode = rtspStreamType.ToRtpMode(),
                RtspOptions = rtspOptions,
            };

            string profileToken = channel.GetProfileToken(StreamKind.MainStream);
            if (profileToken == null) throw new Exception("Media profile is not configured.");

            var uri = new Uri(device.Client.GetRtspUrl(profileToken, rtspStreamType, context).StreamUri);
            transport.Path = uri.PathAndQuery;
            transport.Port = channelPort != -1 ? channelPort : uri.Port != -1 ? uri.Port : RtspPort;
            transport.Host = device.NetworkConfig.Host;
            if (isAudioEnabled)
            {
                // Audio is marked enabled only when the main profile's audio encoder configuration
                // is compatible; with audio disabled in the config, AudioEnabled is not set at
                // all.
                var compatible = device.Client.GetIsAudioEncoderConfigurationCompatible(profileToken, context);
                transport.AudioEnabled = compatible;
                if (!compatible)
                {
                    Logger.Default.LogWarning("Audio encoder configuration is not compatible.");
                }
            }

            string subStreamProfileToken = channel.GetProfileToken(StreamKind.SubStream);
            if (subStreamProfileToken != null)
            {
                // A failing sub-stream lookup is logged, and the transport is returned without
                // sub-stream fields.
                try
                {
                    var subStreamUri = new Uri(device.Client.GetRtspUrl(subStreamProfileToken, rtspStreamType, context).StreamUri);
                    transport.SubstreamPath = subStreamUri.PathAndQuery;
                    transport.SubstreamPort = channelPort != -1 ? channelPort : subStreamUri.Port != -1 ? subStreamUri.Port : RtspPort;
                    transport.SubstreamHost = device.NetworkConfig.Host;
                }
                catch (Exception ex)
                {
                    Logger.Default.LogError(ex);
                }
            }

            try
            {
                // The audio back-channel is set up only when audio is enabled, an output profile
                // token was recorded, the device still lists outputs and CheckAudioOutputs passes.
                // Its URI is requested as RTP multicast, and failures here are logged without
                // failing the transport.
                if (isAudioEnabled && channel.AudioOutputProfileToken != null)
                {
                    var audioOutputs = device.Client.GetAudioOutputs(context);
                    if ((audioOutputs?.Any() ?? false) && device.Client.CheckAudioOutputs(context))
                    {
                        const RtspStreamType rtspStreamTypeAudioOutput = RtspStreamType.RtpMulticast;
                        transport.AudioOutputRtpMode = rtspStreamTypeAudioOutput.ToRtpMode();
                        var audioOutputUri = new Uri(device.Client.GetRtspUrl(channel.AudioOutputProfileToken, rtspStreamTypeAudioOutput, context).StreamUri);
                        transport.AudioOutputPath = audioOutputUri.PathAndQuery;
                        transport.AudioOutputPort = channelPort != -1 ? channelPort : audioOutputUri.Port != -1 ? audioOutputUri.Port : RtspPort;
                        transport.AudioOutputHost = device.NetworkConfig.Host;
                        transport.AudioOutputEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Default.LogError(ex);
            }

            // Relies on the edge section having been filled by
            // CreateEffectiveChannelConfiguration; flags still unset there become false.
            var edgeConfiguration = channel.Configuration.EdgeConfiguration;
            transport.EdgeReplayConfig = new EdgeReplayConfig
            {
                AdjustTime = edgeConfiguration.AdjustTime ?? false,
                RateControl = edgeConfiguration.RateControl ?? false,
                TrustTimestamp = edgeConfiguration.TrustTimestamp ?? false,
            };


            // Metadata streaming is always on. Relay starts off and is switched later by
            // UpdateTransportConfiguration, according to monitoring, message collection and plugin
            // needs.
            transport.MetaStreamEnabled = true;
            transport.MetaStreamRelayEnabled = false;
            return transport;
        }

        /// <summary>
        /// Marks a channel active or inactive. A call with the current value does nothing, and
        /// without a device or a channel config only the flag is stored. Otherwise activation
        /// creates a new token source and queues a configuration pass, while deactivation drops the
        /// source so the worker discards the channel and its work item. The old source is cancelled
        /// outside the lock, and the worker is woken.
        /// </summary>
        public void ActivateChannel(int channelId, bool activate)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId} {activate}");
                CancellationTokenSource cancellationTokenSource;

                lock (_configLock)
                {
                    CheckTerminated();

                    var channel = _channels.GetOrCreate(channelId, _ => new Channel());
                    // Repeated calls with the same value return here, so plugins are told only
                    // about real changes.
                    if (channel.IsActive == activate) return;

                    channel.IsActive = activate;
                    // These early returns store IsActive without creating a token source or a work
                    // item.
                    if (_device == null) return;
                    if (channel.ChannelConfig == null)
                    {
                        return;
                    }

                    cancellationTokenSource = channel.CancellationTokenSource;

                    channel.IsUpdateRequested = activate;
                    // The next work item carries the new token. Cancelling the old one below makes
                    // RemoveInactiveChannels and CleanupCancelledWorkItems drop the worker's
                    // previous channel and item.
                    channel.CancellationTokenSource = !activate ? null : new CancellationTokenSource();
                    // The cached transport is cleared, so SetTransport will treat the next
                    // transport as a change and notify the host.
                    channel.TransportConfigRtsp = null;
                    UpdateMonitoring();

                    foreach (var plugin in _plugins)
                    {
                        plugin.ActivateChannel(channelId, activate);
                    }
                }

                // Cancel and Dispose run outside _configLock; CancellationTokenSource.Cancel runs
                // registered callbacks synchronously, which would otherwise happen while the lock
                // is held.
                cancellationTokenSource?.Cancel();
                cancellationTokenSource?.Dispose();
                _event.Set();
            }
        }

        /// <summary>
        /// Shuts the instance down for good. Under the lock it marks the instance terminated so
        /// later calls throw, tells plugins, detaches the event monitor and collects every token
        /// source. It then cancels those sources, disposes the monitor, device, timer and cache,
        /// cancels _cts and waits for the worker thread to exit. A second call throws from
        /// CheckTerminated.
        /// </summary>
        public void Terminate()
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace();
                List<CancellationTokenSource> dispose = new List<CancellationTokenSource>();
                Device device;
                DeviceEventMonitor eventMonitor;
                lock (_configLock)
                {
                    CheckTerminated();
                    _isTerminated = true;

                    foreach (var plugin in _plugins)
                    {
                        plugin.Terminate();
                    }

                    device = _device;
                    _device = null;

                    if (_eventMonitor != null)
                    {
                        // Handlers are detached under the lock; the monitor itself is disposed
                        // after the lock is released.
                        Unsubscribe(_eventMonitor);
                    }

                    eventMonitor = _eventMonitor;
                    _eventMonitor = null;

                    if (_deviceCancellationTokenSource != null)
                    {
                        dispose.Add(_deviceCancellationTokenSource);
                    }

                    _deviceCancellationTokenSource = null;
                    foreach (var channel in _channels.Values.Where(c => c.CancellationTokenSource != null))
                    {
                        dispose.Add(channel.CancellationTokenSource);
                        channel.IsUpdateRequested = false;
                    }
                }

                foreach (var cancellationTokenSource in dispose)
                {
                    cancellationTokenSource.Cancel();
                    cancellationTokenSource.Dispose();
                }

                eventMonitor?.Dispose();
                device?.Dispose();
                _cts.Cancel();
                _cts.Dispose();
                _event.Dispose();
                _notificationMessagesTimer.Dispose();
                _messageCache.Dispose();
                // Join follows the cancellation of _cts, which the worker sees while waiting or in
                // its cycle and then leaves its loop.
                _configurationThread.Join();
                // The device's log stays available for one more minute before removal.
                OnvifLogger.RemoveLog(_deviceId, TimeSpan.FromMinutes(1));
            }
        }

        /// <summary>
        /// Always RTP over RTSP unicast, whatever stream type the channel config names.
        /// </summary>
        public TransportType GetTransportType()
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace();
                return TransportType.RTSP_RTP_U;
            }
        }

        public TransportType GetEdgeTransportType()
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace();
                return TransportType.RTSP_RTP_U_Edge;
            }
        }

        /// <summary>
        /// Records whether the host wants events for a channel and recomputes the monitored set. No
        /// work item is queued, but UpdateMonitoring may re-send a transport whose relay flag
        /// changed.
        /// </summary>
        public void UpdateMonitoringStatus(int channelId, bool activate)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId}, {activate}");
                lock (_configLock)
                {
                    CheckTerminated();

                    var channel = _channels.GetOrCreate(channelId, _ => new Channel());
                    if (channel.IsMonitored == activate) return;

                    channel.IsMonitored = activate;
                    UpdateMonitoring();
                }
            }
        }

        /// <summary>
        /// Replaces the device with one built from the new network settings and advanced options.
        /// Under the lock it detaches the old event monitor, creates the new Device with a new
        /// token source, attaches a pull-point monitor unless that is disabled, and clears the
        /// message cache. Every channel with a token source also gets a new source and a reset
        /// request. The old sources, monitor and device are cancelled and disposed only after the
        /// lock is released and the worker has been woken.
        /// </summary>
        public void SetDeviceConfig(string deviceTitle, CYNOTECManagedDevices.NetworkConfig config, List<DigitalOutputConfig> digitalOutputConfigList, string advancedConfig)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogInformation($"{deviceTitle}, {config?.User}@{config?.Host}:{config?.Port}");
                var networkConfig = config.ToNetworkConfig();
                Device oldDevice;
                DeviceEventMonitor oldEventMonitor;
                var oldCancellationTokenSources = new List<CancellationTokenSource>();

                lock (_configLock)
                {
                    CheckTerminated();

                    oldDevice = _device;
                    // On the first call there is no previous source; the null entry is skipped by
                    // the null-conditional calls below.
                    oldCancellationTokenSources.Add(_deviceCancellationTokenSource);

                    if (_eventMonitor != null)
                    {
                        Unsubscribe(_eventMonitor);
                    }

                    oldEventMonitor = _eventMonitor;
                    _eventMonitor = null;

                    var options = OnvifClientOptions.CreateClientOptions(ConfigSerializer.Default.GetElement<DeviceOnvifConfiguration>(advancedConfig, DeviceModelFeature.DeviceOnvif));
                    Logger.Default.LogInformation(options.GetLogText() ?? "");
                    _deviceCancellationTokenSource = new CancellationTokenSource();
                    _device = new Device(networkConfig, digitalOutputConfigList?.ToArray(), _deviceId, options, _deviceCancellationTokenSource.Token);
                    // Without this monitor, notification XML arrives only through
                    // ProcessTransportCustomData.
                    if (!_device.Client.OnvifClientOptions.DisablePullPointSubscription)
                    {
                        Logger.Default.LogDebug("Create device event monitor");
                        var monitor = new DeviceEventMonitor(_device);
                        Subscribe(monitor);
                        _eventMonitor = monitor;
                    }

                    // Messages from the previous device are discarded.
                    _messageCache.Reset();
                    foreach (var channel in _channels.Values)
                    {
                        if (channel.CancellationTokenSource != null)
                        {
                            oldCancellationTokenSources.Add(channel.CancellationTokenSource);
                            // Only channels that already have a token source are requeued; the
                            // others are left as they are.
                            channel.CancellationTokenSource = new CancellationTokenSource();
                            channel.IsUpdateRequested = true;
                            channel.Reset = true;
                        }
                    }

                    UpdateMonitoring();

                    foreach (var plugin in _plugins)
                    {
                        plugin.SetDeviceConfig(deviceTitle, config, digitalOutputConfigList, advancedConfig);
                    }
                }

                // Stored speeds belong to the previous device and are cleared, so the next move
                // starts with the other axes at zero.
                lock (_ptzSpeeds)
                {
                    _ptzSpeeds.Clear();
                }

                _event.Set();
                foreach (var cancellationTokenSource in oldCancellationTokenSources)
                {
                    cancellationTokenSource?.Cancel();
                    cancellationTokenSource?.Dispose();
                }

                oldEventMonitor?.Dispose();
                oldDevice?.Dispose();
            }
        }

        /// <summary>
        /// Stores new config text for a channel. If the channel has a token source, the token is
        /// replaced and a reset pass is queued. Before the worker gets to it, QuickStart may
        /// publish a saved transport so streaming can start without waiting for the device round
        /// trip.
        /// </summary>
        public void SetConfigData(int channelId, string data, bool enableAudio, string state)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId}");
                CancellationTokenSource cancellationTokenSource;
                Device device;
                // Parsing and hashing happen before the lock is taken.
                var channelConfig = new ChannelConfig(channelId, data, enableAudio, state);

                lock (_configLock)
                {
                    CheckTerminated();
                    device = _device;
                    var channel = _channels.GetOrCreate(channelId, _ => new Channel());
                    channel.ChannelConfig = channelConfig;
                    cancellationTokenSource = channel.CancellationTokenSource;
                    if (cancellationTokenSource != null)
                    {
                        channel.CancellationTokenSource = new CancellationTokenSource();
                        channel.IsUpdateRequested = true;
                        channel.Reset = true;
                        channel.TransportConfigRtsp = null;
                    }
                }

                // Cancelling the old token aborts any configuration pass or channel call still
                // running with it.
                cancellationTokenSource?.Cancel();
                cancellationTokenSource?.Dispose();
                if (device != null)
                {
                    // QuickStart runs on the caller's thread, outside the lock.
                    QuickStart(device, channelConfig);
                }

                _event.Set();
            }
        }

        /// <summary>
        /// Like the other PTZ calls, runs against the last published snapshot. If the worker has
        /// not configured the channel yet, a fallback channel is built on the spot from its current
        /// config.
        /// </summary>
        public PtzCapabilityFlag GetPtzCapabilityFlags(int channelId)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId}");
                CheckTerminated();

                return Execute(GetCurrentConfig(), channelId, (device, channel, context) =>
                    device.Client.GetPtzCapabilities(channel.GetProfileToken(StreamKind.MainStream), context),
                    createFallbackChannel: true);
            }
        }

        /// <summary>
        /// Sends the main profile to its home position.
        /// </summary>
        public void PtzReset(int channelId)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId}");
                CheckTerminated();

                Execute(GetCurrentConfig(), channelId, (device, channel, context) =>
                    device.Client.GotoHomePosition(channel.GetProfileToken(StreamKind.MainStream), context),
                    createFallbackChannel: true);
            }
        }

        /// <summary>
        /// Counts presets on the main profile; a null list counts as 0.
        /// </summary>
        public int GetPtzPresetCount(int channelId)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId}");
                CheckTerminated();

                return Execute(GetCurrentConfig(), channelId, (device, channel, context) =>
                    device.Client.GetPresets(channel.GetProfileToken(StreamKind.MainStream), context)?.Count ?? 0,
                    createFallbackChannel: true);
            }
        }

        public string GetPtzPresetName(int channelId, int index)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId} {index}");
                CheckTerminated();

                // Returns null when the index is past the end or the preset there has no token.
                // Example: with two presets, index 2 gives null.
                return Execute(GetCurrentConfig(), channelId, (device, channel, context) =>
                        device.Client.GetPresets(channel.GetProfileToken(StreamKind.MainStream), context) is { } presets && presets.Count > index && presets[index] is { token: { } }
                            ? presets[index].Name
                            : null,
                    createFallbackChannel: true);
            }
        }

        public void ActivatePtzPreset(int channelId, int index)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId} {index}");
                CheckTerminated();

                // A missing list, an index out of range or a preset without a token are ignored
                // without error.
                Execute(GetCurrentConfig(), channelId, (device, channel, context) =>
                {
                    var presets = device.Client.GetPresets(channel.GetProfileToken(StreamKind.MainStream), context);
                    if (presets == null) return;
                    if (presets.Count <= index) return;

                    PTZPreset preset = presets[index];
                    if (preset?.token == null) return;

                    device.Client.GotoPreset(channel.GetProfileToken(StreamKind.MainStream), preset.token, context);
                },
                createFallbackChannel: true);
            }
        }

        public void SavePtzPreset(int channelId, int index, string name, PtzPresetSaveFlags flags)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId} {index} {name} {flags}");
                CheckTerminated();

                // Any other flag value does nothing.
                switch (flags)
                {
                    case PtzPresetSaveFlags.Save:
                        Execute(GetCurrentConfig(), channelId, (device, channel, context) =>
                                device.Client.SavePreset(channel.GetProfileToken(StreamKind.MainStream), index, name, context),
                            createFallbackChannel: true);
                        break;

                    case PtzPresetSaveFlags.Remove:
                        Execute(GetCurrentConfig(), channelId, (device, channel, context) =>
                                device.Client.RemovePreset(channel.GetProfileToken(StreamKind.MainStream), index, name, context),
                            createFallbackChannel: true);
                        break;
                }
            }
        }

        public PtzControlPropertyInformation GetPtzPropertyInformation(int channelId, PTZControlProperty property)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId} {property}");
                CheckTerminated();

                // The five absolute properties are reported as manual and continuous with a step
                // of 1. Only focus also offers auto control, which the Default mode in
                // SetPtzProperty turns on; every other property gets default information.
                switch (property)
                {
                    case PTZControlProperty.PanRightAbsolute:
                    case PTZControlProperty.TiltUpAbsolute:
                    case PTZControlProperty.ZoomInAbsolute:
                    case PTZControlProperty.FocusAbsolute:
                    case PTZControlProperty.PanRightAndTiltUpAbsolute:
                        return new PtzControlPropertyInformation
                        {
                            ManualControl = true,
                            ContinuousMode = true,
                            AutoControl = property == PTZControlProperty.FocusAbsolute,
                            SteppingDelta = 1,
                            SuggestedStepping = 2,
                        };
                    default:
                        return new PtzControlPropertyInformation();
                }
            }
        }

        /// <summary>
        /// Delegates to the private overload inside Execute, so the speed bookkeeping and device
        /// calls use the channel's linked token.
        /// </summary>
        public void SetPtzProperty(int channelId, PTZControlProperty property, PtzPropertySetMode mode, double v1, double v2)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId} {property} {mode} {v1} {v2}");
                CheckTerminated();

                Execute(GetCurrentConfig(), channelId, (device, channel, context) =>
                {
                    SetPtzProperty(device, channel, context, property, mode, v1, v2);
                }, createFallbackChannel: true);
            }
        }

        public PtzViewPointCapabilityFlag GetPtzViewPointCapabilityFlags(int channelId)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId}");
                CheckTerminated();

                var ptzCapabilities = Execute(GetCurrentConfig(), channelId, (device, channel, context) =>
                        device.Client.GetPtzCapabilities(channel.GetProfileToken(StreamKind.MainStream), context),
                    createFallbackChannel: true);
                // View-point moves are reported as supported only with the PanTiltArea capability.
                return ptzCapabilities.HasFlag(PtzCapabilityFlag.PanTiltArea) ? PtzViewPointCapabilityFlag.Supported : PtzViewPointCapabilityFlag.NotSupported;
            }
        }

        public void PanTiltTo(int channelId, int streamId, double x, double y)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId} {x} {y}");
                CheckTerminated();

                Execute(GetCurrentConfig(), channelId, (device, channel, context) =>
                {
                    // streamId is cast directly to StreamKind to pick the profile.
                    var profileToken = channel.GetProfileToken((StreamKind)streamId);
                    // Normalized coordinates in [0, 1], with y growing downward, are mapped to the
                    // field-of-view translation space [-1, 1] with y inverted. Example: the centre
                    // (0.5, 0.5) gives (0, 0), no move; the top-right corner (1, 0) gives (1, 1).
                    device.Client.GetPtzClient(context).RelativeMove(profileToken, new PTZVector
                    {
                        PanTilt = new Vector2D
                        {
                            space = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/TranslationSpaceFov",
                            x = (float)(2 * x - 1),
                            y = (float)(-2 * y + 1),
                        }
                    }, null, context);
                }, createFallbackChannel: true);
            }
        }

        public void PanTiltZoomTo(int channelId, int streamId, double x, double y, double w, double h)
        {
        }

        public DeviceConfigurationData GetConfigurationData(DeviceConfigurationFlags flags)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{flags}");
                CheckTerminated();
                // Device-level data needs no channel, so the Execute overload without a channel is
                // used.
                return Execute(GetCurrentConfig(), (device, context) => GetConfigurationData(device, context, flags));
            }
        }

        public ConfigurationData GetConfigurationData(int channelId, CYNOTECManagedDevices.ConfigurationFlags flags)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId} {flags}");
                CheckTerminated();

                // The device's data is gathered first. Each plugin can then add VCA rule
                // definitions, and a failing plugin is logged without affecting the others.
                var data = Execute(
                    GetCurrentConfig(),
                    channelId,
                    (device, channel, context) => GetConfigurationData(device, channel, _model, context, flags),
                    createFallbackChannel: true);

                foreach (var plugin in _plugins)
                {
                    try
                    {
                        var pluginData = plugin.GetConfigurationData(channelId, flags);
                        UpdateConfigurationData(data, pluginData, flags);
                    }
                    catch (Exception ex)
                    {
                        Logger.Default.LogError(ex);
                    }
                }

                return data;
            }
        }

        /// <summary>
        /// Merges only VcaRuleDefs, and only when MessageHandlers was requested and the update
        /// carries at least one definition.
        /// </summary>
        private static void UpdateConfigurationData(ConfigurationData data, ConfigurationData update, CYNOTECManagedDevices.ConfigurationFlags flags)
        {
            if (flags.HasFlag(CYNOTECManagedDevices.ConfigurationFlags.MessageHandlers))
            {
                if (update is not null)
                {
                    if ((update.VcaRuleDefs?.Count ?? 0) > 0)
                    {
                        if (data.VcaRuleDefs == null)
                        {
                            data.VcaRuleDefs = new List<VcaRuleDef>();
                        }

                        data.VcaRuleDefs.AddRange(update.VcaRuleDefs);
                    }
                }
            }
        }

        /// <summary>
        /// Sets a relay by token. For an output whose configured mode has the BistableMonostable
        /// flag, the requested state is inverted before sending; an unknown token is sent as given.
        /// </summary>
        public void SetDigitalOutputState(string outputId, bool activate)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{outputId} {activate}");
                CheckTerminated();

                Execute(GetCurrentConfig(), (device, context) =>
                {
                    var target = device.DigitalOutputConfigs?.FirstOrDefault(x => x.Token == outputId);
                    if (target?.Mode.HasFlag(DigitalOutputConfig.OutputMode.BistableMonostable) == true)
                    {
                        activate = !activate;
                    }

                    device.Client.SetRelayOutputState(outputId, activate, context);
                });
            }
        }

        /// <summary>
        /// Normalizes the window and then lists edge recordings. When the device lacks the needed
        /// services or has no recordings, an empty result spanning the window is returned.
        /// </summary>
        public EdgeRecordingData GetEdgeRecordingData(int channelId, DateTime from, DateTime till)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId} {from} {till}");
                CheckTerminated();

                // A reversed window first ends now; if from is also later than now, the window
                // becomes one day long. Example: from tomorrow 08:00 and till yesterday: till
                // becomes now, which is still earlier, so till becomes tomorrow 08:00 plus one
                // day.
                if (till < from)
                {
                    till = DateTime.UtcNow;
                }

                if (till < from)
                {
                    till = from + TimeSpan.FromDays(1);
                }

                var result = Execute(GetCurrentConfig(), channelId, (device, channel, context) => GetEdgeRecordingDataInternal(device, channel, context, from, till, queryEvents: _edgeEvents),
                    caller: nameof(GetEdgeRecordingData));

                // Reached only when Execute returned, so the event search is attempted again after
                // a call that threw.
                _edgeEvents = false;

                return result ?? new EdgeRecordingData
                {
                    FromUtc = from,
                    UntilUtc = till,
                    Events = new List<EdgeRecordingEvent>()
                };
            }
        }

        /// <summary>
        /// Asks the worker to check an active channel again, with a cache reset. The request is
        /// ignored for unknown channels or channels without a token source, while the channel is
        /// marked as configuring, or when an update with reset is already pending.
        /// </summary>
        public void CheckConfiguration(int channelId)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogWarning($"{channelId}");
                lock (_configLock)
                {
                    CheckTerminated();

                    var channel = _channels.GetValueOrDefault(channelId);
                    if (channel?.CancellationTokenSource == null) return;
                    if (channel.IsConfiguring) return;
                    // A pending update that already includes a reset covers this request.
                    if (channel.IsUpdateRequested && channel.Reset) return;

                    channel.IsUpdateRequested = true;
                    channel.Reset = true;
                }

                _event.Set();
            }
        }

        /// <summary>
        /// Empty or unparseable request text falls back to a default LogRequest. The log is
        /// serialized and compressed, so isCompressed is always true.
        /// </summary>
        public string GetDeviceLog(string requestData, out bool isCompressed)
        {
            LogRequest request;
            try
            {
                // Null text becomes an empty string, and a null result from deserialization also
                // falls back to defaults.
                request = Serializer.Default.Deserialize<LogRequest>(requestData ?? "") ?? new LogRequest();
            }
            catch
            {
                request = new LogRequest();
            }

            var log = OnvifLogger.GetLog(_deviceId, request);

            string compressedLog = CYNOTECManagedDevices.Serialization.Helpers.Compress(Serializer.Default.Serialize(log));
            isCompressed = true;

            return compressedLog;
        }

        /// <summary>
        /// The status is only traced.
        /// </summary>
        public void UpdateDeviceStatus(int channelId, DeviceStatus status)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId} {status}");
            }
        }

        public void SaveToDeviceLog(int channelId, int level, string text)
        {
            // Numeric levels outside Logging.LogLevel are logged as Error.
            Logging.LogLevel logLevel = Enum.IsDefined(typeof(Logging.LogLevel), level) ? (Logging.LogLevel)level : Logging.LogLevel.Error;
            using (Logger.Default.BeginScope(GetLogScope(channelId: channelId)))
            {
                Logger.Default.Log(logLevel, text);
            }
        }

        /// <summary>
        /// Dispatches a text command to its handler and returns the serialized response. Any
        /// exception, including an unknown command, is logged and reported as Success false with
        /// the exception message instead of being thrown.
        /// </summary>
        public string ExecuteDeviceCommand(int channelId, string text)
        {
            using (Logger.Default.BeginScope(GetLogScope(channelId: channelId)))
            {
                CYNOTECManagedDevices.Serialization.Data.DeviceCommandResponse response = new CYNOTECManagedDevices.Serialization.Data.DeviceCommandResponse();
                try
                {
                    var deviceCommand = DeviceCommandRequest.ParseDeviceCommand(text);
                    response.DeviceCommand = deviceCommand;
                    Logger.Default.LogTrace("ExecuteDeviceCommand: {command}");
                    switch (deviceCommand)
                    {
                        case DeviceCommand.GetImagingConfiguration:
                            {
                                var responseResult = Execute(
                                    GetCurrentConfig(),
                                    channelId,
                                    (device, channel, context) =>
                                    {
                                        // The imaging service is addressed by the main profile's
                                        // video source token, not by the profile token itself.
                                        var configToken = device.Client.GetProfileConfiguration(channel.GetProfileToken(StreamKind.MainStream), context)?.VideoSourceConfiguration?.SourceToken;
                                        var data = device.Client.GetImagingSettings(configToken, context);
                                        var imagingOptions = device.Client.GetImagingOptions(configToken, context);
                                        return new CYNOTECManagedDevices.Serialization.Data.DeviceCommandResponse.SetImagingConfigurationResponse
                                        {
                                            ImagingConfiguration = data,
                                            ImagingConfigurationOptions = imagingOptions,
                                        };
                                    }, caller: nameof(ExecuteDeviceCommand));
                                response.Response = responseResult;
                                response.Success = true;
                                break;
                            }

                        case DeviceCommand.SetImagingConfiguration:
                            {
                                var request = DeviceCommandRequest.ParseRequest<DeviceCommandRequest.SetImagingConfigurationRequest>(text);
                                var responseResult = Execute(
                                    GetCurrentConfig(),
                                    channelId,
                                    (device, channel, context) =>
                                    {
                                        var configToken = device.Client.GetProfileConfiguration(channel.GetProfileToken(StreamKind.MainStream), context)?.VideoSourceConfiguration?.SourceToken;
                                        // After writing with persistence requested, settings and
                                        // options are read back, so the response shows what the
                                        // device accepted.
                                        device.Client.SetImagingSettings(configToken, request.ImagingConfiguration, forcePersistence: true, context);
                                        var data = device.Client.GetImagingSettings(configToken, context);
                                        var imagingOptions = device.Client.GetImagingOptions(configToken, context);
                                        return new CYNOTECManagedDevices.Serialization.Data.DeviceCommandResponse.SetImagingConfigurationResponse
                                        {
                                            ImagingConfiguration = data,
                                            ImagingConfigurationOptions = imagingOptions,
                                        };
                                    }, caller: nameof(ExecuteDeviceCommand));
                                response.Response = responseResult;
                                response.Success = true;
                                break;
                            }

                        case DeviceCommand.GetMessages:
                            {
                                var request = DeviceCommandRequest.ParseRequest<DeviceCommandRequest.GetMessagesRequest>(text);
                                var messages = GetMessagesResponse(channelId, request);
                                response.Response = messages;
                                response.Success = true;
                                break;
                            }

                        case DeviceCommand.SystemReboot:
                            {
                                // Success here means only that the reboot request was sent.
                                SystemReboot();
                                response.Success = true;
                                break;
                            }

                        case DeviceCommand.GetNetworkSettings:
                            {
                                var request = DeviceCommandRequest.ParseRequest<DeviceCommandRequest.GetNetworkSettingsRequest>(text);
                                var result = GetNetworkSettings(request);
                                response.Response = result;
                                response.Success = true;
                                break;
                            }

                        case DeviceCommand.SetNetworkInterfaceSettings:
                            {
                                var request = DeviceCommandRequest.ParseRequest<DeviceCommandRequest.SetNetworkInterfaceSettingsRequest>(text);
                                var result = SetNetworkInterfaceSettings(request);
                                response.Response = result;
                                response.Success = true;
                                break;
                            }

                        case DeviceCommand.SetNetworkDefaultGatewayCommand:
                            {
                                var request = DeviceCommandRequest.ParseRequest<DeviceCommandRequest.SetNetworkDefaultGatewayCommandRequest>(text);
                                var result = SetNetworkDefaultGateway(request);
                                response.Response = result;
                                response.Success = true;
                                break;
                            }

                        case DeviceCommand.SetAbsolutePtz:
                            {
                                var request = DeviceCommandRequest.ParseRequest<DeviceCommandRequest.SetAbsolutePtzCommandRequest>(text);
                                SetAbsolutePtz(channelId, request);
                                response.Success = true;
                                break;
                            }

                        default:
                            throw new ArgumentOutOfRangeException(nameof(DeviceCommand), $"{deviceCommand}");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Default.LogWarning(ex);
                    response.Success = false;
                    response.Message = ex.Message;
                }

                return response.Serialize();
            }
        }

        /// <summary>
        /// Reads interfaces and the default gateway in two separate device calls and flattens each
        /// interface's IPv4 settings into address and prefix-length pairs.
        /// </summary>
        private CYNOTECManagedDevices.Serialization.Data.DeviceCommandResponse.GetNetworkSettingsResponse GetNetworkSettings(DeviceCommandRequest.GetNetworkSettingsRequest request)
        {
            var networkInterfaces = (DeviceMessages.GetNetworkInterfacesResponse)Execute(GetCurrentConfig(), (device, context) =>
                device.Client.GetDeviceClient(context).Execute(x => x.GetNetworkInterfaces(new DeviceMessages.GetNetworkInterfacesRequest(), context.CancellationToken), false));

            var defaultGateway = (DeviceMessages.GetNetworkDefaultGatewayResponse)Execute(GetCurrentConfig(), (device, context) =>
                device.Client.GetDeviceClient(context).Execute(x => x.GetNetworkDefaultGateway(new DeviceMessages.GetNetworkDefaultGatewayRequest(), context.CancellationToken), false));

            return new CYNOTECManagedDevices.Serialization.Data.DeviceCommandResponse.GetNetworkSettingsResponse
            {
                DefaultGatewayAddress = defaultGateway.NetworkGateway.IPv4Address,
                NetworkInterfaceSettings = networkInterfaces.NetworkInterfaces.Select(x => new NetworkInterfaceSettings
                {
                    Token = x.token,
                    Dhcp = x.IPv4?.Config?.DHCP,
                    DhcpAddress = x.IPv4?.Config?.FromDHCP?.Get(a => new AddressMask { Address = a.Address, Mask = a.PrefixLength }),
                    ManualAddress = x.IPv4?.Config?.Manual?.Select(a => new AddressMask { Address = a.Address, Mask = a.PrefixLength }).ToArray(),
                }).ToArray(),
            };
        }

        /// <summary>
        /// Sends only IPv4 settings: DHCP counts as specified only when the request sets it, and
        /// manual addresses are copied as address and prefix length. When the device answers that a
        /// reboot is needed, it is rebooted at once.
        /// </summary>
        private CYNOTECManagedDevices.Serialization.Data.DeviceCommandResponse.SetNetworkInterfaceSettingsResponse SetNetworkInterfaceSettings(DeviceCommandRequest.SetNetworkInterfaceSettingsRequest request)
        {
            var setNetworkInterfacesRequest = new DeviceMessages.SetNetworkInterfacesRequest
            {
                InterfaceToken = request.NetworkInterfaceSettings.Token,
                NetworkInterface = new NetworkInterfaceSetConfiguration
                {
                    IPv4 = new IPv4NetworkInterfaceSetConfiguration
                    {
                        DHCP = request.NetworkInterfaceSettings.Dhcp.GetValueOrDefault(),
                        DHCPSpecified = request.NetworkInterfaceSettings.Dhcp.HasValue,
                        Manual = request.NetworkInterfaceSettings.ManualAddress?.Select(x => new PrefixedIPv4Address { Address = x.Address, PrefixLength = x.Mask }).ToArray(),
                    }
                }
            };

            var response = (DeviceMessages.SetNetworkInterfacesResponse)Execute(GetCurrentConfig(), (device, context) =>
                device.Client.GetDeviceClient(context).Execute(x => x.SetNetworkInterfaces(setNetworkInterfacesRequest, context.CancellationToken), false));

            if (response.RebootNeeded)
            {
                SystemReboot();
            }

            return new CYNOTECManagedDevices.Serialization.Data.DeviceCommandResponse.SetNetworkInterfaceSettingsResponse();
        }

        /// <summary>
        /// Only the IPv4 gateway address is sent, and the returned response carries no data from
        /// the device.
        /// </summary>
        private CYNOTECManagedDevices.Serialization.Data.DeviceCommandResponse.SetNetworkDefaultGatewayCommandResponse SetNetworkDefaultGateway(DeviceCommandRequest.SetNetworkDefaultGatewayCommandRequest request)
        {
            var setNetworkDefaultGatewayRequest = new DeviceMessages.SetNetworkDefaultGatewayRequest
            {
                IPv4Address = request.DefaultGatewayAddress
            };

            _ = (DeviceMessages.SetNetworkDefaultGatewayResponse)Execute(GetCurrentConfig(), (device, context) =>
                device.Client.GetDeviceClient(context).Execute(x => x.SetNetworkDefaultGateway(setNetworkDefaultGatewayRequest, context.CancellationToken), false));

            return new CYNOTECManagedDevices.Serialization.Data.DeviceCommandResponse.SetNetworkDefaultGatewayCommandResponse();
        }

        /// <summary>
        /// Uses the snapshot's device and throws OnvifException when there is none.
        /// </summary>
        public void SystemReboot()
        {
            Execute(GetCurrentConfig(), (device, context) =>
            {
                device.Client.GetDeviceClient(context).SystemReboot(context);
            });
        }

        /// <summary>
        /// Each call opens or extends the collection window. It then returns a page from the
        /// message cache for the session and index the caller sent, together with the window
        /// length.
        /// </summary>
        private CYNOTECManagedDevices.Serialization.Data.DeviceCommandResponse.GetMessagesResponse GetMessagesResponse(int channelId, DeviceCommandRequest.GetMessagesRequest request)
        {
            lock (_configLock)
            {
                CheckTerminated();
                // Because the timer restarts here, collection stays on as long as the host keeps
                // calling within two minutes.
                StartCollectingNotificationMessages();
            }

            var (sessionId, index, messages) = _messageCache.GetEntries(channelId, request.SessionId, request.Index, request.MaxCount);
            return new CYNOTECManagedDevices.Serialization.Data.DeviceCommandResponse.GetMessagesResponse
            {
                SessionId = sessionId,
                Index = index,
                Messages = messages,
                Timeout = NotificationMessagesCollectionTimeout,
            };
        }

        /// <summary>
        /// Sends the same values twice, first in the generic position space and then as spherical
        /// degrees. The exception from each attempt is discarded, so the second attempt always
        /// runs.
        /// </summary>
        private void SetAbsolutePtz(int channelId, DeviceCommandRequest.SetAbsolutePtzCommandRequest request)
        {
            using (Logger.Default.BeginScope(GetLogScope()))
            {
                Logger.Default.LogTrace($"{channelId} Pan:{request.Ptz.Pan}, Tilt:{request.Ptz.Tilt}, Zoom:{request.Ptz.Zoom}");
                CheckTerminated();

                Execute(GetCurrentConfig(), channelId, (device, channel, context) =>
                {
                    var profileToken = channel.GetProfileToken(StreamKind.MainStream);
                    try
                    {
                        device.Client.GetPtzClient(context).AbsoluteMove(profileToken, new PTZVector
                        {
                            PanTilt = new Vector2D
                            {
                                space = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace",
                                x = (float)request.Ptz.Pan,
                                y = (float)request.Ptz.Tilt,
                            },
                            Zoom = new Vector1D
                            {
                                space = "http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace",
                                x = (float)request.Ptz.Zoom,
                            }
                        }, null, context);
                    }
                    catch { }

                    try
                    {
                        device.Client.GetPtzClient(context).AbsoluteMove(profileToken, new PTZVector
                        {
                            PanTilt = new Vector2D
                            {
                                space = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/SphericalPositionSpaceDegrees",
                                x = (float)request.Ptz.Pan,
                                y = (float)request.Ptz.Tilt,
                            },
                            Zoom = new Vector1D
                            {
                                space = "http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace",
                                x = (float)request.Ptz.Zoom,
                            }
                        }, null, context);
                    }
                    catch { }
                },
                createFallbackChannel: true);
            }
        }

        /// <summary>
        /// Handles metadata the RTSP transport passed up for a channel. The text is matched against
        /// the channel's RTSP handlers and also forwarded to each plugin, and a failing plugin is
        /// only logged.
        /// </summary>
        public void ProcessTransportCustomData(int channelId, string data)
        {
            using (Logger.Default.BeginScope(GetLogScope(channelId: channelId)))
            {
                Logger.Default.LogTrace();
                ProcessNotificationMessage(channelId, data, MessageSource.Rtsp);
                foreach (var plugin in _plugins)
                {
                    try
                    {
                        plugin.PushMetadata(channelId, data);
                    }
                    catch (Exception ex)
                    {
                        Logger.Default.LogWarning(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Converts the time until a due moment into a wait in milliseconds, clamping past moments
        /// to 0 and very long spans to int.MaxValue. Example: 1.5 s ahead gives 1500; 2 s in the
        /// past gives 0.
        /// </summary>
        private static int GetWaitTime(TimeSpan time)
        {
            Logger.Default.LogTrace($"time {time}");
            return time <= TimeSpan.Zero ? 0 : time.TotalMilliseconds < int.MaxValue ? (int)time.TotalMilliseconds : int.MaxValue;
        }

        /// <summary>
        /// Retry backoff for channel configuration. The next-interval function turns a zero
        /// interval into 250 ms and doubles any other, so starting from the zero minimum it yields
        /// 250, 500, 1000 ms and so on. The 20 s upper limit is passed to Delay.
        /// </summary>
        private static Delay GetDelayForWorkItem()
        {
            static TimeSpan CalculateNextInterval(TimeSpan span) => span <= TimeSpan.Zero ? TimeSpan.FromMilliseconds(250) : TimeSpan.FromTicks(Math.Min(span.Ticks * 2, TimeSpan.MaxValue.Ticks));
            return new Delay(minInterval: TimeSpan.Zero, maxInterval: TimeSpan.FromSeconds(20), CalculateNextInterval);
        }

        /// <summary>
        /// Scope for the current device, with the channel id added when it is zero or more.
        /// </summary>
        private Dictionary<string, object> GetLogScope(int channelId = -1)
        {
            return GetLogScope(_device, channelId);
        }

        /// <summary>
        /// DeviceId is always present; Host is added only once a device exists.
        /// </summary>
        private Dictionary<string, object> GetLogScope(Device device)
        {
            if (device == null)
            {
                return new Dictionary<string, object> { ["DeviceId"] = _deviceId };
            }

            return new Dictionary<string, object>
            {
                ["DeviceId"] = _deviceId,
                ["Host"] = device.NetworkConfig?.GetHostLogString()
            };
        }

        private Dictionary<string, object> GetLogScope(Device config, int channelId)
        {
            var scope = GetLogScope(config);
            if (channelId >= 0)
            {
                scope["Channel"] = channelId;
            }

            return scope;
        }

        /// <summary>
        /// Takes the lock itself, so it works with or without _configLock held, since Monitor locks
        /// are reentrant.
        /// </summary>
        private void CheckTerminated()
        {
            lock (_configLock)
            {
                if (_isTerminated)
                {
                    throw new OnvifException("Device terminated");
                }
            }
        }

        /// <summary>
        /// Blocks until _event is set, the token is cancelled or the nearest due time passes.
        /// CalculateWaitTime gives -1 when nothing is scheduled, the usual wait-handle value for no
        /// timeout.
        /// </summary>
        private void WaitForNextCycle(WorkerState state, CancellationToken cancellationToken)
        {
            int waitTime = CalculateWaitTime(state);
            Logger.Default.LogDebug("Wait {0} ms", waitTime);
            _event.Wait(cancellationToken, waitTime);
        }

        /// <summary>
        /// Repeats until nothing is due. Each round pulls new requests from the caller side, drops
        /// cancelled channels, republishes the snapshot if the device or channel set changed, and
        /// drops cancelled work items. With a device present it then runs the clock check, any
        /// pending cache reset and one due work item. The method returns when there is no device or
        /// no due item, and the caller waits again.
        /// </summary>
        private void RunConfigurationCycle(WorkerState state, CancellationToken cancellationToken)
        {
            while (true)
            {
                using (Logger.Default.BeginScope(GetLogScope()))
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    UpdateDeviceAndWorkItems(state);
                    RemoveInactiveChannels(state);
                    UpdateConfigIfChanged(state);

                    using (Logger.Default.BeginScope(GetLogScope()))
                    {
                        CleanupCancelledWorkItems(state);
                        LogCurrentChannels(state.Channels);

                        // Without a device nothing can be configured; queued items wait until a
                        // device is set.
                        if (state.Device == null) break;

                        HandleTimeCheck(state, cancellationToken);
                        HandleReset(state);

                        var workItem = GetNextWorkItem(state.WorkItems);
                        if (workItem == null) break;
                        ProcessChannelConfiguration(state, workItem, cancellationToken);
                    }
                }
            }
        }

        /// <summary>
        /// Publishes a new snapshot when the device reference changed or the configured channels
        /// differ. A new device first gets its digital outputs configured. Example: after
        /// RemoveInactiveChannels drops channel 2, the comparison fails and a snapshot without
        /// channel 2 is published.
        /// </summary>
        private void UpdateConfigIfChanged(WorkerState state)
        {
            bool deviceChanged = state.Device != state.Config.Device;
            // Both sides are ordered by key because dictionary enumeration order is not defined,
            // so the pairs are compared id by id.
            bool channelsChanged = !state.Config.Channels.OrderBy(x => x.Key).SequenceEqual(state.Channels.OrderBy(x => x.Key));
            if (deviceChanged || channelsChanged)
            {
                var config = new DeviceConfig(state.Device, new Dictionary<int, DeviceChannel>(state.Channels));
                if (deviceChanged && config.Device != null)
                {
                    ConfigureDevice(config);
                }

                state.Config = config;
                SetCurrentConfig(state.Config);
            }
        }

        /// <summary>
        /// Starts from the last published snapshot but with no channels and no device, so the first
        /// cycle publishes again and requests a reset.
        /// </summary>
        private WorkerState InitializeWorkerState() => new WorkerState
        {
            Config = GetCurrentConfig(),
            TimeCheckTimeStamp = Timestamp.GetTimestamp(),
            Device = null
        };

        /// <summary>
        /// Minimum of the wait until the next clock check (counted only with a device) and the
        /// waits until each pending work item is due; -1 when neither exists. Example: a clock
        /// check due in 12 s and an item retrying in 500 ms give 500.
        /// </summary>
        private int CalculateWaitTime(WorkerState state) =>
            Enumerable.Repeat(GetWaitTime(state.TimeCheckTimeStamp - Timestamp.GetTimestamp()), state.Device != null ? 1 : 0)
                .Concat(state.WorkItems.Values.Select(w => GetWaitTime(w.TimeStamp - Timestamp.GetTimestamp())))
                .DefaultIfEmpty(-1).Min();

        /// <summary>
        /// Copies requests from the caller side under the lock. A changed device restarts the clock
        /// check and forces a cache reset. Each channel flagged for update becomes a new work item
        /// due now, replacing any older item for the same id, and its flags are cleared while
        /// IsConfiguring is set.
        /// </summary>
        private void UpdateDeviceAndWorkItems(WorkerState state)
        {
            lock (_configLock)
            {
                if (state.Device != _device)
                {
                    state.Device = _device;
                    state.TimeCheckTimeStamp = Timestamp.GetTimestamp();
                    state.IsResetRequested = true;
                }

                foreach (var channel in _channels.Values.Where(c => c.IsUpdateRequested))
                {
                    if (channel.Reset)
                    {
                        state.IsResetRequested = true;
                    }

                    // ChannelConfig is non-null here, because every path that sets
                    // IsUpdateRequested either checks it or sets it first.
                    state.WorkItems[channel.ChannelConfig.Id] = new WorkItem
                    {
                        CancellationToken = channel.CancellationToken,
                        ChannelConfig = channel.ChannelConfig,
                        TimeStamp = Timestamp.GetTimestamp()
                    };

                    channel.IsUpdateRequested = false;
                    channel.Reset = false;
                    channel.IsConfiguring = true;
                }
            }
        }

        /// <summary>
        /// Configured channels whose token was cancelled (deactivated or reconfigured) are
        /// forgotten; a replacement appears only after its work item succeeds.
        /// </summary>
        private void RemoveInactiveChannels(WorkerState state)
        {
            foreach (var id in state.Channels.Where(x => x.Value.CancellationToken.IsCancellationRequested).Select(x => x.Key).ToList())
            {
                state.Channels.Remove(id);
            }
        }

        private void LogCurrentChannels(Dictionary<int, DeviceChannel> channels)
        {
            if (!Logger.Default.IsEnabled(Logging.LogLevel.Trace)) return;
            var ids = string.Join(",", channels.Select(x => x.Value.Id));
            Logger.Default.LogTrace("Channels:[" + ids + "]");
        }

        /// <summary>
        /// Only items still carrying a cancelled token are removed. A channel that was reconfigured
        /// already got a new item in UpdateDeviceAndWorkItems, so only deactivated channels lose
        /// theirs.
        /// </summary>
        private void CleanupCancelledWorkItems(WorkerState state)
        {
            foreach (var id in state.WorkItems.Where(x => x.Value.CancellationToken.IsCancellationRequested).Select(x => x.Key).ToList())
            {
                state.WorkItems.Remove(id);
            }
        }

        /// <summary>
        /// Clears the device's cached data once per request and makes the next clock check due at
        /// once.
        /// </summary>
        private void HandleReset(WorkerState state)
        {
            if (state.IsResetRequested)
            {
                Logger.Default.LogDebug("Reset device cache");
                state.Config.Device.Reset();
                state.TimeCheckTimeStamp = Timestamp.GetTimestamp();
                state.IsResetRequested = false;
            }
        }

        /// <summary>
        /// Runs CheckTimeOffset when due and schedules the next check 30 s later. A communication
        /// failure requests a cache reset and leaves the check due, so it runs again next cycle.
        /// Any other exception ends the cycle, and the outer loop starts over with a new
        /// WorkerState.
        /// </summary>
        private void HandleTimeCheck(WorkerState state, CancellationToken cancellationToken)
        {
            try
            {
                if (state.TimeCheckTimeStamp <= Timestamp.GetTimestamp())
                {
                    CheckTimeOffset(state.Device, cancellationToken);
                    state.TimeCheckTimeStamp = Timestamp.GetTimestamp() + TimeCheckInterval;
                }
            }
            catch (Exception ex)
            {
                if (ex.IsCommunicationException())
                {
                    state.IsResetRequested = true;
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Picks the due item with the earliest timestamp; items scheduled for later are not
        /// returned.
        /// </summary>
        private WorkItem GetNextWorkItem(Dictionary<int, WorkItem> workItems)
        {
            return workItems.Values.OrderBy(x => x.TimeStamp).FirstOrDefault(x => x.TimeStamp <= Timestamp.GetTimestamp());
        }

        /// <summary>
        /// Configures one channel against a temporary snapshot that holds only the new
        /// DeviceChannel. If the channel was not cancelled meanwhile, it publishes the channel,
        /// clears IsConfiguring, reports a changed state, sets the transport, refreshes monitoring
        /// and removes the work item. Cancellation leaves the item for CleanupCancelledWorkItems,
        /// and any other error schedules a retry.
        /// </summary>
        private void ProcessChannelConfiguration(WorkerState state, WorkItem workItem, CancellationToken cancellationToken)
        {
            using (Logger.Default.BeginScope(GetLogScope(state.Config.Device, workItem.ChannelConfig.Id)))
            {
                Logger.Default.LogDebug($"Check configuration channelId={workItem.ChannelConfig.Id} {nameof(workItem.Delay)}={workItem.Delay}");
                try
                {
                    var newChannel = ConfigureNewChannel(state, workItem, cancellationToken);
                    // The one-channel snapshot lets ConfigureChannel use the channel-level Execute
                    // before the channel is visible in the published snapshot.
                    var config = new DeviceConfig(state.Config.Device, new Dictionary<int, DeviceChannel> { [newChannel.Id] = newChannel });
                    ChannelState channelState = ConfigureChannel(config, workItem.ChannelConfig);

                    // A channel deactivated or reconfigured during the pass has its result
                    // discarded here.
                    workItem.CancellationToken.ThrowIfCancellationRequested();

                    state.Channels[workItem.ChannelConfig.Id] = newChannel;
                    // The snapshot is rebuilt from the worker's own channel map, so readers see
                    // the new channel together with those already configured.
                    state.Config = new DeviceConfig(state.Device, new Dictionary<int, DeviceChannel>(state.Channels));
                    SetCurrentConfig(state.Config);
                    ResetChannelConfigurationStatus(workItem.ChannelConfig.Id);
                    HandleChannelStateUpdate(workItem, channelState);
                    SetTransport(workItem.ChannelConfig.Id, newChannel.TransportConfigRtsp);
                    UpdateMonitoring(forceStart: true);
                    state.WorkItems.Remove(workItem.ChannelConfig.Id);
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
                catch (Exception ex)
                {
                    HandleChannelConfigurationError(state, workItem, ex);
                }
            }
        }

        private DeviceChannel ConfigureNewChannel(WorkerState state, WorkItem workItem, CancellationToken cancellationToken)
        {
            return CreateChannel(state.Config.Device, workItem.ChannelConfig, _model, cancellationToken, state.Config.Device.GetContext());
        }

        /// <summary>
        /// Notifies the host only when the serialized state differs from the state it sent with the
        /// config. The new state is stored in the channel record only while that record still holds
        /// the same config object, so a config set in the meantime is not overwritten.
        /// </summary>
        private void HandleChannelStateUpdate(WorkItem workItem, ChannelState channelState)
        {
            var stateText = ChannelState.Serialize(channelState);
            if (workItem.ChannelConfig.State == stateText) return;
            Logger.Default.LogDebug($"Notify {nameof(_eventHandler.OnChannelStateUpdated)} {workItem.ChannelConfig.Id}");
            _eventHandler?.OnChannelStateUpdated(workItem.ChannelConfig.Id, stateText);

            var newConfig = new ChannelConfig(workItem.ChannelConfig, stateText);
            lock (_configLock)
            {
                var channel = _channels.GetValueOrDefault(workItem.ChannelConfig.Id);
                if (channel != null && channel.ChannelConfig == workItem.ChannelConfig)
                {
                    channel.ChannelConfig = newConfig;
                    Logger.Default.LogTrace("Channel config updated");
                    workItem.ChannelConfig = newConfig;
                }
            }
        }

        /// <summary>
        /// Reports the error to the host, with 401 failures mapped to UnauthorizedException. It
        /// then pushes the item's due time back by the next backoff interval and requests a cache
        /// reset before the retry.
        /// </summary>
        private void HandleChannelConfigurationError(WorkerState state, WorkItem workItem, Exception ex)
        {
            Logger.Default.LogError(ex);

            var exception = ProcessException(ex);
            Logger.Default.LogWarning(exception.Message);
            Logger.Default.LogDebug($"Notify {nameof(_eventHandler.OnChannelError)} {workItem.ChannelConfig.Id} {exception.HResult}");
            _eventHandler?.OnChannelError(workItem.ChannelConfig.Id, exception.HResult, exception.Message);

            workItem.Delay.Increase();
            workItem.TimeStamp = Timestamp.GetTimestamp() + workItem.Delay.Interval;
            Logger.Default.LogInformation("Channel configuration will be retried after {0} ms.", workItem.Delay.Interval.TotalMilliseconds);
            state.IsResetRequested = true;
        }

        /// <summary>
        /// A null value is stored as the empty default.
        /// </summary>
        private void SetCurrentConfig(DeviceConfig value)
        {
            Logger.Default.LogTrace(() => $"Channels:[{string.Join(",", value.Channels.Select(x => x.Value.Id))}]");
            _config = value ?? DeviceConfig.Default;
        }

        /// <summary>
        /// Lock-free read of the volatile field. A caller keeps working with the snapshot it read
        /// even if a newer one is published meanwhile.
        /// </summary>
        private DeviceConfig GetCurrentConfig()
        {
            return _config;
        }

        /// <summary>
        /// Builds a DeviceChannel on demand for calls that arrive before the worker has published
        /// the channel. Fails when the snapshot's device is no longer the current one or the
        /// channel id was never seen. The channel uses the record's current config and token and is
        /// not stored anywhere.
        /// </summary>
        private DeviceChannel GetFallbackChannel(DeviceConfig config, int channelId)
        {
            ChannelConfig channelConfig;
            CancellationToken cancellationToken;
            lock (_configLock)
            {
                if (config.Device != _device)
                {
                    throw new OnvifException("No device");
                }

                var channel = _channels.GetValueOrDefault(channelId);
                if (channel == null)
                {
                    throw new InvalidOperationException("No channel configuration");
                }

                channelConfig = channel.ChannelConfig;
                cancellationToken = channel.CancellationToken;
            }

            var result = CreateChannel(config.Device, channelConfig, _model, cancellationToken, config.Device.GetContext(cancellationToken));
            return result;
        }

        /// <summary>
        /// Runs a device-level call with a token linked to the instance and device tokens, so
        /// Terminate or a device change cancels it. Exceptions are rethrown as they are, except
        /// those that ProcessException maps to UnauthorizedException.
        /// </summary>
        private T Execute<T>(DeviceConfig config, Func<Device, Context, T> func, [CallerMemberName] string caller = null)
        {
            if (config == null) throw new ArgumentNullException(nameof(config));
            try
            {
                var device = config.Device;
                if (device == null)
                {
                    throw new OnvifException("No device");
                }

                device.CancellationToken.ThrowIfCancellationRequested();
                using (var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_cts.Token, device.CancellationToken))
                {
                    var context = device.GetContext(linkedTokenSource.Token);
                    return func.Invoke(device, context);
                }
            }
            catch (Exception ex)
            {
                Logger.Default.LogTrace(ex);
                var exx = ProcessException(ex);
                // throw without an operand keeps the original stack trace when no mapping applied.
                if (exx == ex) throw;
                throw exx;
            }
        }

        private void Execute(DeviceConfig config, Action<Device, Context> func, [CallerMemberName] string caller = null)
        {
            if (config == null) throw new ArgumentNullException(nameof(config));
            // The action is wrapped as a function returning null, so both overloads share one
            // implementation.
            Execute(config, (client, context) => { func?.Invoke(client, context); return (object)null; }, caller);
        }

        /// <summary>
        /// Channel-level variant. It looks the channel up in the snapshot, optionally builds a
        /// fallback, links the channel's token as well, and logs duration and outcome under the
        /// caller's member name.
        /// </summary>
        private T Execute<T>(DeviceConfig config, int channelId, Func<Device, DeviceChannel, Context, T> func, bool createFallbackChannel = false, [CallerMemberName] string caller = null)
        {
            if (config == null) throw new ArgumentNullException(nameof(config));
            var stopwatch = Stopwatch.StartNew();
            Logger.Default.LogDebug("{0} executing...", caller);
            Exception exception = null;
            try
            {
                var device = config.Device;
                if (device == null)
                {
                    throw new OnvifException("No device");
                }

                device.CancellationToken.ThrowIfCancellationRequested();

                // Example: channel 3 is not yet configured. With createFallbackChannel true a
                // fallback is built; with false, OnvifException "No channel 3" is thrown.
                var channel = config.Channels?.GetValueOrDefaultReadOnly(channelId);
                if (channel == null && createFallbackChannel) channel = GetFallbackChannel(config, channelId);
                if (channel == null) throw new OnvifException($"No channel {channelId}");
                var cancellationToken = channel.CancellationToken;
                cancellationToken.ThrowIfCancellationRequested();
                using (var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_cts.Token, device.CancellationToken, cancellationToken))
                {
                    var context = device.GetContext(linkedTokenSource.Token);
                    return func.Invoke(device, channel, context);
                }
            }
            catch (Exception ex)
            {
                Logger.Default.LogTrace(ex);
                exception = ProcessException(ex);
                if (exception == ex) throw;
                throw exception;
            }
            finally
            {
                if (exception == null)
                {
                    Logger.Default.LogDebug("{0} completed {1}", caller, stopwatch.Elapsed);
                }
                else
                {
                    Logger.Default.LogDebug("{0} failed {1} with {2}", caller, stopwatch.Elapsed, exception.GetType());
                }
            }
        }

        private void Execute(DeviceConfig config, int channelId, Action<Device, DeviceChannel, Context> func, bool createFallbackChannel = false, [CallerMemberName] string caller = null)
        {
            if (config == null) throw new ArgumentNullException(nameof(config));
            Execute(config, channelId, (client, channel, context) => { func?.Invoke(client, channel, context); return (object)null; }, createFallbackChannel, caller);
        }

        /// <summary>
        /// Collects what the device offers for a channel: its video source configuration with the
        /// profiles on it, the RTSP port from its network protocols, fixed RTSP option support with
        /// defaults, edge defaults from the model and empty event options.
        /// DefaultOnvifConfiguration is computed from these same options with no host input.
        /// </summary>
        private static ChannelConfigurationOptions GetChannelConfigurationOptions(Device device, int channelId, Model model, Context context)
        {
            var videoSourceConfiguration = device.GetVideoSourceConfiguration(channelId, context)?.GetVideoSourceConfiguration();
            var onvifConfigurationOptions = new OnvifConfigurationOptions
            {
                VideoSourceConfiguration = videoSourceConfiguration
            };
            onvifConfigurationOptions.DefaultOnvifConfiguration = GetEffectiveOnvifConfiguration(null, onvifConfigurationOptions);

            var networkProtocols = device.Client.GetNetworkProtocols(context);
            // Takes the first port of the first RTSP protocol entry; null when the device lists
            // none.
            var rtspPort = networkProtocols?.FirstOrDefault(x => x.Name == NetworkProtocolType.RTSP)?.Port?.FirstOrDefault();

            var result = new ChannelConfigurationOptions
            {
                OnvifConfigurationOptions = onvifConfigurationOptions,
                RtspConfigurationOptions = new RtspConfigurationOptions
                {
                    SupportedRtspStreamTypes = new List<RtspStreamType>
                    {
                        RtspStreamType.RtpUnicast,
                        RtspStreamType.RtspUnicast,
                        RtspStreamType.RtpMulticast,
                    },
                    DefaultPort = rtspPort,
                    HasUsePortForDescribe = true,
                    DefaultUsePortForDescribe = false,
                    HasAddAcceptHeaderForDescribe = true,
                    DefaultAddAcceptHeaderForDescribe = null, // None
                    HasJpegDimensionOverflow = true,
                    DefaultJpegDimensionOverflow = false,
                    HasProcessRtpExtensionData = true,
                    DefaultProcessRtpExtensionData = false,
                },
                EdgeConfigurationOptions = GetEdgeConfigurationOptions(model),
                EventsConfigurationOptions = new EventsConfigurationOptions()
            };

            return result;
        }

        /// <summary>
        /// Reads the model's edge options when present and fills unset defaults: trust timestamps
        /// and adjust time on, rate control off.
        /// </summary>
        private static EdgeConfigurationOptions GetEdgeConfigurationOptions(Model model)
        {
            EdgeConfigurationOptions result = null;
            if (model != null)
            {
                TryGetModelConfig(model, DeviceModelFeature.ChannelEdge, out result);
            }

            if (result == null)
            {
                result = new EdgeConfigurationOptions();
            }

            if (result.DefaultEdgeConfiguration == null)
            {
                result.DefaultEdgeConfiguration = new EdgeConfiguration();
            }

            var defaultEdgeConfiguration = result.DefaultEdgeConfiguration;
            if (!defaultEdgeConfiguration.TrustTimestamp.HasValue)
            {
                defaultEdgeConfiguration.TrustTimestamp = true;
            }

            if (!defaultEdgeConfiguration.AdjustTime.HasValue)
            {
                defaultEdgeConfiguration.AdjustTime = true;
            }

            if (!defaultEdgeConfiguration.RateControl.HasValue)
            {
                defaultEdgeConfiguration.RateControl = false;
            }

            return result;
        }

        /// <summary>
        /// Serializes the four option sections under the same feature keys that ChannelConfig reads
        /// from.
        /// </summary>
        private static string GetConfigurationJson(ChannelConfigurationOptions options)
        {
            var values = new Dictionary<string, object>
            {
                [DeviceModelFeature.ChannelOnvif] = options.OnvifConfigurationOptions,
                [DeviceModelFeature.ChannelRtsp] = options.RtspConfigurationOptions,
                [DeviceModelFeature.ChannelEdge] = options.EdgeConfigurationOptions,
                [DeviceModelFeature.ChannelEvents] = options.EventsConfigurationOptions
            };

            return ConfigSerializer.Default.Serialize(values);
        }

        /// <summary>
        /// A host-supplied edge section is kept whole; defaults are used only when it is missing.
        /// </summary>
        private static EdgeConfiguration GetEffectiveEdgeConfiguration(EdgeConfiguration configuration, EdgeConfigurationOptions options)
        {
            if (configuration == null)
            {
                return CreateDefaultEdgeConfiguration(options);
            }

            return configuration;
        }

        private static ImagingConfiguration GetEffectiveImagingConfiguration(ImagingConfiguration configuration, ImagingConfigurationOptions options)
        {
            return configuration;
        }

        /// <summary>
        /// A missing events section becomes an empty one with an empty event list, so a channel
        /// without event config still has an Events list.
        /// </summary>
        private static EventsConfiguration GetEffectiveMessageHandlersConfiguration(EventsConfiguration configuration, EventsConfigurationOptions options)
        {
            var result = configuration;
            if (configuration ==  null)
            {
                result = new EventsConfiguration();
                result.Events = new();
            }

            return result;
        }

        /// <summary>
        /// Chooses the main and sub-stream profiles. A requested main token is kept only if the
        /// video source does not rule it out; otherwise the source's main-stream token is used with
        /// empty encoder settings, and null is returned when there is none. A sub stream is
        /// resolved only when the configuration has a sub-stream entry.
        /// </summary>
        private static OnvifConfiguration GetEffectiveOnvifConfiguration(OnvifConfiguration configuration, OnvifConfigurationOptions options)
        {
            if (configuration == null)
            {
                configuration = new OnvifConfiguration
                {
                    MainStreamConfiguration = new VideoStreamConfiguration(),
                    SubStreamConfiguration = new VideoStreamConfiguration()
                };
            }

            string mainStreamProfileToken = configuration.MainStreamConfiguration?.ProfileToken;

            var result = new OnvifConfiguration();

            // The == false test rejects a token only when the profile list is known. Example: a
            // requested "p2" with listed profiles ["p1"] is replaced; with no list known, "p2" is
            // kept.
            if (mainStreamProfileToken == null ||
                options?.VideoSourceConfiguration?.ProfileConfigurations?.Any(x => x.Token == mainStreamProfileToken) == false)
            {
                mainStreamProfileToken = options?.VideoSourceConfiguration?.GetMainStreamProfileToken();
                if (mainStreamProfileToken == null) return null;
                result.MainStreamConfiguration = CreateVideoStreamConfiguration(mainStreamProfileToken);
            }
            else
            {
                result.MainStreamConfiguration = configuration.MainStreamConfiguration;
            }

            if (configuration.SubStreamConfiguration != null)
            {
                string subStreamProfileToken = configuration.SubStreamConfiguration?.ProfileToken;
                // A sub-stream token is replaced when it is missing, equal to the main token or
                // not in the known profile list; the video source then picks one for the main
                // token.
                if (subStreamProfileToken == null ||
                    subStreamProfileToken == mainStreamProfileToken ||
                    options?.VideoSourceConfiguration?.ProfileConfigurations?.Any(x => x.Token == subStreamProfileToken) == false)
                {
                    subStreamProfileToken = options?.VideoSourceConfiguration?.GetSubStreamProfileToken(mainStreamProfileToken);
                    // The replacement can be null when the source offers no second profile. The
                    // entry is still created with a null token, and ApplyVideoEncoderConfiguration
                    // skips it.
                    result.SubStreamConfiguration = CreateVideoStreamConfiguration(subStreamProfileToken);
                }
                else
                {
                    result.SubStreamConfiguration = configuration.SubStreamConfiguration;
                }
            }

            return result;
        }

        /// <summary>
        /// When the message matches the handler's conditions, adds one VCA event keyed by the
        /// handler's Uid for the three event-producing handler types and returns true. StereoData
        /// and any other type return false. The VcaEvents list is created on a match even for those
        /// types.
        /// </summary>
        private static bool ProcessNotificationMessage(XPathHelper messageHelper, MessageHandler messageHandler, DeviceEvents deviceEvents)
        {
            if (!messageHelper.Match(messageHandler.Conditions))
            {
                return false;
            }

            if (deviceEvents.VcaEvents == null)
            {
                deviceEvents.VcaEvents = new List<KeyValuePair<string, string>>();
            }

            switch (messageHandler.Type)
            {
                case MessageHandlerType.TransactionalData:
                    deviceEvents.VcaEvents.Add(new KeyValuePair<string, string>(messageHandler.Uid, null));
                    return true;

                case MessageHandlerType.IntrusionDetection:
                    deviceEvents.VcaEvents.Add(new KeyValuePair<string, string>(messageHandler.Uid, null));
                    return true;

                case MessageHandlerType.PassingLineCount:
                    deviceEvents.VcaEvents.Add(new KeyValuePair<string, string>(messageHandler.Uid, null));
                    return true;

                case MessageHandlerType.StereoData:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Looks up a JSON entry in the model data and deserializes it; returns false with a
        /// default value when the entry is missing or cannot be parsed.
        /// </summary>
        private static bool TryGetModelConfig<T>(Model model, string configId, out T config)
        {
            if (model.DataDict != null && model.DataDict.TryGetValue(configId, out var json))
            {
                if (Serializer.Default.TryDeserialize(json, out config))
                {
                    return true;
                }
            }

            config = default;
            return false;
        }

        private static void LogChannelState(ChannelState channelState)
        {
            if (!Logger.Default.IsEnabled(Logging.LogLevel.Trace)) return;
            ChannelStateResult result = channelState.Result.CloneBySerialization();
            if (result.Transport != null)
            {
                result.Transport.Password = null;
            }

            Logger.Default.LogTrace("TransportConfiguration: " + Environment.NewLine + Serializer.DefaultIndented.Serialize(result));
        }

        /// <summary>
        /// Serializes a clone with the password removed, leaving the transport itself untouched.
        /// </summary>
        private static string GetTransportLogText(TransportConfigRtsp transport)
        {
            if (transport == null) return null;
            var clone = transport.Clone();
            clone.Password = null;
            return clone.ToJson();
        }

        /// <summary>
        /// Returns a copy whose element and attribute names are local names only, which lets the
        /// handlers' conditions be evaluated with the empty namespace manager in
        /// ProcessNotificationMessage.
        /// </summary>
        private static XDocument RemoveNamespacesAndPrefixes(XDocument originalDocument)
        {
            // Clone the original document to avoid modifying it directly
            var newDocument = new XDocument(originalDocument);

            // Recursively remove namespaces and prefixes
            RemoveNamespacesAndPrefixesFromElement(newDocument.Root);

            return newDocument;
        }

        private static void RemoveNamespacesAndPrefixesFromElement(XElement originalElement)
        {
            // Iterate through each element and remove namespaces and prefixes
            foreach (var element in originalElement.DescendantsAndSelf())
            {
                var name = element.Name;
                element.Name = name.LocalName;
                // Namespace declarations are dropped and the other attributes are re-created under
                // their local names. Two attributes that differ only by namespace would collide
                // and make ReplaceAttributes throw, which the caller logs at debug level.
                element.ReplaceAttributes(element.Attributes().Where(xa => !xa.IsNamespaceDeclaration).Select(a => new XAttribute(a.Name.LocalName, a.Value)));
            }
        }

        /// <summary>
        /// Lazily yields each NotificationMessage element of the response as its own document, in
        /// document order. The search matches only the WS-BaseNotification namespace, and the
        /// readers stay open until the caller finishes enumerating.
        /// </summary>
        private static IEnumerable<XDocument> ParseMessages(string response)
        {
            using (var stringReader = new StringReader(response))
            using (var xmlReader = XmlReader.Create(stringReader))
            {
                var settings = new XmlReaderSettings
                {
                    DtdProcessing = DtdProcessing.Ignore,
                    XmlResolver = null
                };
                using (var filteredReader = XmlReader.Create(xmlReader, settings))
                {
                    filteredReader.MoveToContent();
                    while (filteredReader.ReadToFollowing("NotificationMessage", "http://docs.oasis-open.org/wsn/b-2"))
                    {
                        var reader = filteredReader.ReadSubtree();
                        yield return XDocument.Load(reader);
                    }
                }
            }
        }

        [System.Diagnostics.Conditional("DEBUG")]
        private static void WaitDebugger()
        {
            for (int i = 0; i < 5; i++)
            {
                if (System.Diagnostics.Debugger.IsAttached) return;
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Outer loop of the configuration thread, alternating between waiting and running a cycle
        /// until cancelled. Any failure other than cancellation is logged, and the loop starts over
        /// with a new WorkerState, discarding the pending work items and the worker's configured
        /// channels.
        /// </summary>
        private void ConfigurationThreadWorker(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    var state = InitializeWorkerState();
                    while (true)
                    {
                        using (Logger.Default.BeginScope(GetLogScope()))
                        {
                            WaitForNextCycle(state, cancellationToken);
                            RunConfigurationCycle(state, cancellationToken);
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
                catch (Exception ex)
                {
                    Logger.Default.LogError(ex, "Configuration worker failed");
                }
            }
        }

        /// <summary>
        /// Accepts any device when the model has no data or no filter entry. Otherwise it compares
        /// the device's model name with the filter and rejects the device when the filter cannot be
        /// parsed.
        /// </summary>
        private bool CheckDeviceModelFilter(Device device, DeviceChannel channel, Context context)
        {
            if (_model?.DataDict == null)
            {
                // filter is checked at CYNOTEC level
                return true;
            }

            if (!_model.DataDict.TryGetValue(DeviceModelFeature.DeviceModelFilter, out string deviceModelFilterString))
            {
                // filter is checked at CYNOTEC level
                return true;
            }

            var modelName = device.Client.GetDeviceInformation(context).GetModelName();
            Logger.Default.LogDebug("ModelName: " + modelName);

            if (!Serializer.Default.TryDeserialize(deviceModelFilterString, out DeviceModelFilter deviceModelFilter))
            {
                Logger.Default.LogWarning($"Failed to deserialize {nameof(DeviceModelFilter)}");
                return false;
            }

            return DeviceModelFeature.CheckDeviceModelFilter(modelName, deviceModelFilter);
        }

        /// <summary>
        /// One configuration pass. It checks the model filter and hashes the current profiles, then
        /// reuses the done marks from a saved state when both its config hash and profile hash
        /// still match. It applies the outstanding video and audio settings, hashes the profiles
        /// again and builds the transport. The returned ChannelState carries the hash taken after
        /// the changes.
        /// </summary>
        private ChannelState ConfigureChannel(DeviceConfig config, ChannelConfig channelConfig)
        {
            return Execute(config, channelConfig.Id, (device, channel, context) =>
            {
                if (!CheckDeviceModelFilter(device, channel, context))
                {
                    throw new OnvifException("Unsupported model");
                }

                // Profiles are fetched in token order, so the same device state always serializes
                // to the same hash.
                object[] profilesBefore = channel.GetProfileTokens().OrderBy(x => x).Select(x => device.Client.GetMediaClient(context).GetProfile(x, context)).ToArray();
                var currentStateHash = Utils.ComputeSha256Hash(Serializer.Default.Serialize(profilesBefore));

                // A saved state counts only when it has a profile hash and a result.
                var savedState = ChannelState.Deserialize(channelConfig.State);
                if ((savedState?.StateHash != null) && savedState.Result != null)
                {
                    Logger.Default.LogDebug("Saved state exists");
                    // Both hashes must match: the host's config text is unchanged and the device's
                    // profiles look as they did when the state was saved. Then the stored done
                    // marks and audio output token are applied, and ApplyConfiguration skips those
                    // steps.
                    if (savedState.DataHash == channel.DataHash && savedState.StateHash == currentStateHash)
                    {
                        Logger.Default.LogDebug("Apply saved state");
                        channel.AudioOutputProfileToken = savedState.Result.AudioOutputProfileToken;
                        channel.SetConfigurationFlag(savedState.Result.ConfigurationFlags, true);
                    }
                    else
                    {
                        Logger.Default.LogDebug("Ignore saved state");
                    }
                }

                // Video encoder settings are always requested; audio encoder and audio output only
                // when the host enabled audio.
                ConfigurationFlags fixProfileConfigurationFlags = ConfigurationFlags.VideoEncoder;
                if (channelConfig.IsAudioEnabled)
                {
                    fixProfileConfigurationFlags |= ConfigurationFlags.AudioEncoder |
                                           ConfigurationFlags.AudioOutput;
                }

                ApplyConfiguration(device, channel, context, fixProfileConfigurationFlags);

                // The ChannelState records the hash taken after the changes, so an unchanged
                // device matches it on the next pass.
                object[] profilesAfter = channel.GetProfileTokens().OrderBy(x => x).Select(x => device.Client.GetMediaClient(context).GetProfile(x, context)).ToArray();
                currentStateHash = Utils.ComputeSha256Hash(Serializer.Default.Serialize(profilesAfter));

                // Apply transport configuration
                TransportConfigRtsp transport = GetTransportConfigurationInternal(device, channel, context, channelConfig);
                channel.TransportConfigRtsp = transport;
                return new ChannelState
                {
                    DataHash = channel.DataHash,
                    Network = device.NetworkConfig,
                    Options = new ChannelStateRequestOptions
                    {
                        AudioEnabled = channelConfig.IsAudioEnabled,
                    },
                    Result = new ChannelStateResult
                    {
                        Transport = transport,
                        AudioOutputProfileToken = channel.AudioOutputProfileToken,
                        ConfigurationFlags = channel.ConfigurationFlags,
                    },
                    StateHash = currentStateHash,
                };
            }, createFallbackChannel: false);
        }

        /// <summary>
        /// Sends digital output settings once for each new device. Cancellation is ignored, and
        /// other failures are logged with their HResult without stopping the worker.
        /// </summary>
        private void ConfigureDevice(DeviceConfig config)
        {
            using (Logger.Default.BeginScope(GetLogScope(device: config.Device)))
            {
                Logger.Default.LogDebug("Configuring device");

                try
                {
                    if (config?.Device?.DigitalOutputConfigs != null)
                    {
                        Execute(config, ApplyDigitalOutputConfiguration);
                    }
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
                catch (Exception ex)
                {
                    Logger.Default.LogTrace(ex);
                    Logger.Default.LogInformation($"{nameof(ApplyDigitalOutputConfiguration)} failed: {ex.HResult}.");
                }
            }
        }

        /// <summary>
        /// Forwards device events from the monitor only for ids in the monitored set, which
        /// includes -1 for edge events whenever any channel is monitored; all other events are
        /// dropped.
        /// </summary>
        private void OnDeviceEventProcessed(object sender, DeviceEventMonitor.DeviceEventsArgs e)
        {
            Logger.Default.LogTrace();
            if (_eventHandler == null) return;
            var channels = _monitoredChannels;
            if (channels == null) return;
            foreach (var eventsArgs in e.DeviceEvents)
            {
                if (channels.Contains(eventsArgs.Key))
                {
                    _eventHandler.OnDeviceEvent(eventsArgs.Key, eventsArgs.Value);
                }
            }
        }

        /// <summary>
        /// Only these two events are attached, and Unsubscribe removes the same pair.
        /// </summary>
        private void Subscribe(DeviceEventMonitor eventMonitor)
        {
            eventMonitor.MessageReceived += OnEventMonitorMessageReceived;
            eventMonitor.DeviceEventProcessed += OnDeviceEventProcessed;
        }

        private void OnEventMonitorExit(object sender, DeviceEventMonitor.ExitEventArgs e)
        {
            Logger.Default.LogTrace();
        }

        /// <summary>
        /// Pull-point messages are processed under id -1, which ProcessNotificationMessage fans out
        /// to every monitored channel.
        /// </summary>
        private void OnEventMonitorMessageReceived(object sender, NotificationMessageEventArgs e)
        {
            Logger.Default.LogTrace();
            ProcessNotificationMessage(-1, e.Response, MessageSource.Edge);
        }

        private void Unsubscribe(DeviceEventMonitor eventMonitor)
        {
            eventMonitor.MessageReceived -= OnEventMonitorMessageReceived;
            eventMonitor.DeviceEventProcessed -= OnDeviceEventProcessed;
        }

        private void OnEventMonitorCommunicationError(object sender, DeviceEventMonitor.CommunicationErrorEventArgs e)
        {
            Logger.Default.LogTrace();
        }

        /// <summary>
        /// Clears IsConfiguring after a successful pass, so CheckConfiguration may queue the
        /// channel again.
        /// </summary>
        private void ResetChannelConfigurationStatus(int channelId)
        {
            lock (_configLock)
            {
                var channel = _channels.GetValueOrDefault(channelId);
                if (channel != null) channel.IsConfiguring = false;
            }
        }

        /// <summary>
        /// Publishes a transport for a channel. It works on a clone, sets the metadata relay flag
        /// for the channel's current monitoring, and notifies the host only when the result differs
        /// from the stored transport. Null transports and unknown channels are ignored. When
        /// UpdateMonitoring calls it, the host handler runs while that caller still holds
        /// _configLock.
        /// </summary>
        private void SetTransport(int channelId, TransportConfigRtsp transportConfigRtsp)
        {
            Logger.Default.LogTrace($"{nameof(channelId)}: {channelId}, transport: {GetTransportLogText(transportConfigRtsp)}");
            if (transportConfigRtsp == null)
            {
                Logger.Default.LogTrace($"Ignore null transport null for {nameof(channelId)}: {channelId}");
                return;
            }

            // The clone keeps the caller's object, such as a channel's or a saved state's
            // transport, unchanged by the relay flag.
            var transport = transportConfigRtsp.Clone();
            lock (_configLock)
            {
                var channel = _channels.GetValueOrDefault(channelId);
                if (channel == null)
                {
                    Logger.Default.LogDebug(() => "Unable to set transport: channel is null");
                    return;
                }

                UpdateTransportConfiguration(channel, transport);
                if (TransportConfigRtsp.AreEqual(transport, channel.TransportConfigRtsp))
                {
                    Logger.Default.LogDebug(() => $"Channel {channelId} TransportConfiguration is not updated");
                    Logger.Default.LogTrace(() => $"Channel {channelId} TransportConfiguration: {GetTransportLogText(transport)}");
                    return;
                }

                channel.TransportConfigRtsp = transport;
            }

            Logger.Default.LogInformation(() => $"Channel {channelId} TransportConfiguration updated " + Environment.NewLine + GetTransportLogText(transport));
            Logger.Default.LogTrace(() => $"Notify {nameof(_eventHandler.OnTransportConfigurationUpdated)} {channelId}");
            _eventHandler?.OnTransportConfigurationUpdated(channelId, transport);
        }

        /// <summary>
        /// Opens or extends the window: the timer is stopped and started again, so its two minutes
        /// count from now.
        /// </summary>
        private void StartCollectingNotificationMessages()
        {
            lock (_configLock)
            {
                _isCollectingNotificationMessages = true;
                _notificationMessagesTimer.Stop();
                _notificationMessagesTimer.Start();
                UpdateMonitoring();
            }
        }

        private void StopCollectingNotificationMessages()
        {
            lock (_configLock)
            {
                _isCollectingNotificationMessages = false;
                _notificationMessagesTimer.Stop();
                UpdateMonitoring();
            }
        }

        /// <summary>
        /// Recomputes the monitored set from the active and monitored flags and re-sends any active
        /// channel's transport whose relay flag is out of date. It starts the event monitor when
        /// something is monitored or collection is on, and stops it otherwise. Example: channel 1
        /// active and monitored, channel 2 active but not monitored, gives {1, -1}.
        /// </summary>
        private void UpdateMonitoring(bool forceStart = false)
        {
            Logger.Default.LogTrace();
            var monitoredChannels = new HashSet<int>();

            lock (_configLock)
            {
                var eventMonitor = _eventMonitor;
                foreach (var channelEntry in _channels)
                {
                    if (channelEntry.Value.IsActive && channelEntry.Value.IsMonitored)
                    {
                        var channelId = channelEntry.Key;
                        monitoredChannels.Add(channelId);
                    }

                    if (channelEntry.Value.IsActive && channelEntry.Value.TransportConfigRtsp != null)
                    {
                        bool updateTransportConfigurationRequired = IsUpdateTransportConfigurationRequired(channelEntry.Value);
                        if (updateTransportConfigurationRequired)
                        {
                            SetTransport(channelEntry.Key, channelEntry.Value.TransportConfigRtsp);
                        }
                    }
                }

                if (monitoredChannels.Count > 0)
                {
                    monitoredChannels.Add(-1); // Edge message
                }

                _monitoredChannels = monitoredChannels;
                if (eventMonitor != null)
                {
                    if (monitoredChannels.Count > 0 || _isCollectingNotificationMessages)
                    {
                        eventMonitor.Start(forceStart);
                    }
                    else
                    {
                        eventMonitor.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Relay is on when the channel is monitored and has an enabled RTSP handler, while
        /// collection is on, or when a plugin wants metadata.
        /// </summary>
        private void UpdateTransportConfiguration(Channel channel, TransportConfigRtsp transport)
        {
            if (transport == null) return;

            bool hasRtspMessageHandlers = channel.ChannelConfig?.ChannelConfiguration?.EventsConfiguration?.Events?.Any(x => x.IsEnabled && x.MessageSource == MessageSource.Rtsp) == true;
            transport.MetaStreamRelayEnabled = (channel.IsMonitored && hasRtspMessageHandlers) || _isCollectingNotificationMessages || _pluginRtspMetadataSubscription;
        }

        /// <summary>
        /// Applies the same rule as UpdateTransportConfiguration and compares the result with the
        /// stored flag; true means SetTransport must send an update.
        /// </summary>
        private bool IsUpdateTransportConfigurationRequired(Channel channel)
        {
            var transportConfiguration = channel.TransportConfigRtsp;
            if (transportConfiguration != null)
            {
                // only MessageHandlerSource.Rtsp
                bool isMonitored = channel.IsMonitored && (channel.ChannelConfig?.ChannelConfiguration?.EventsConfiguration?.Events?.Any(x => x.IsEnabled && x.MessageSource == MessageSource.Rtsp) == true);
                if (transportConfiguration.MetaStreamRelayEnabled != (isMonitored || _isCollectingNotificationMessages || _pluginRtspMetadataSubscription))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs on a thread-pool thread when the window expires and turns collection off unless the
        /// instance was terminated.
        /// </summary>
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (_isTerminated) return;
            StopCollectingNotificationMessages();
        }

        /// <summary>
        /// Entry for notification XML from the edge monitor (id -1) or from an RTSP metadata
        /// stream. Nothing is parsed unless the id is monitored or collection is on. Parsed
        /// messages are cached while collecting. When monitored, each target channel's active
        /// handlers for the source are applied to every message, and one DeviceEvents with all
        /// matches is raised per channel. Errors are logged at debug level only.
        /// </summary>
        private void ProcessNotificationMessage(int channelId, string xml, MessageSource messageSource)
        {
            var stopwatch = Stopwatch.StartNew();

            try
            {
                var monitoredChannels = _monitoredChannels;
                bool monitored = monitoredChannels?.Contains(channelId) ?? false;
                bool collectionEnabled = _isCollectingNotificationMessages;
                if (monitored || collectionEnabled)
                {
                    var nameTable = new NameTable();
                    var namespaceManager = new XmlNamespaceManager(nameTable);

                    // Parse the XML string
                    var messages = ParseMessages(xml).Select(RemoveNamespacesAndPrefixes).ToList();
                    Logger.Default.LogDebug($"Received {messages.Count} messages, source: {messageSource}");

                    if (collectionEnabled)
                    {
                        foreach (var message in messages)
                        {
                            var messageCache = new Message
                            {
                                Source = messageSource,
                                Time = DateTime.UtcNow,
                                Xml = message.ToString(SaveOptions.OmitDuplicateNamespaces),
                                ChannelId = channelId,
                            };

                            _messageCache.Add(messageCache);
                        }
                    }

                    if (monitored)
                    {
                        var config = GetCurrentConfig();
                        // For edge messages every monitored id is visited, including -1 itself,
                        // which has no configured channel and so produces nothing.
                        foreach (var ch in channelId != -1 ? new[] { channelId } : monitoredChannels)
                        {
                            var channel = config.Channels.GetValueOrDefaultReadOnly(ch);
                            if (channel?.ActiveMessageHandlers?.GetValueOrDefault(messageSource) is { } messageHandlers)
                            {
                                var deviceEvents = new DeviceEvents();
                                bool parsed = false;

                                foreach (var message in messages)
                                {
                                    var helper = new XPathHelper(message, namespaceManager);
                                    foreach (var handler in messageHandlers)
                                    {
                                        // Check if a message contains data.
                                        if (ProcessNotificationMessage(helper, handler, deviceEvents))
                                        {
                                            parsed = true;
                                            Logger.Default.LogDebug($"Message parsed as '{handler.Name}', source: {messageSource}");
                                            Logger.Default.LogDebug($"Message parsed as '{handler.Name}', source: {messageSource} " + Environment.NewLine +
                                                $"MessageHandlerId: {handler.Uid}" + Environment.NewLine +
                                                $"Message:" + Environment.NewLine +
                                                $" {message}");
                                        }
                                    }
                                }

                                if (parsed)
                                {
                                    _eventHandler.OnDeviceEvent(ch, deviceEvents);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Default.LogDebug(ex);
            }
            finally
            {
                Logger.Default.LogTrace($"Elapsed {stopwatch.Elapsed}");
            }
        }

        /// <summary>
        /// Publishes the transport from a saved ChannelState at once when caching is enabled and
        /// the state was made with equal network settings and the same config hash, so streaming
        /// need not wait for the worker. Any problem is logged as a warning, and the worker's
        /// normal pass follows in either case.
        /// </summary>
        private void QuickStart(Device device, ChannelConfig channelConfig)
        {
            Logger.Default.LogTrace();
            if (device == null) throw new ArgumentNullException(nameof(device));
            if (channelConfig == null) throw new ArgumentNullException(nameof(channelConfig));
            try
            {
                if (device.Client.OnvifClientOptions.DisableCache)
                {
                    return;
                }

                var cachedConfig = channelConfig.State;
                if (cachedConfig == null)
                {
                    return;
                }

                var cachedConfigurationState = ChannelState.Deserialize(cachedConfig);
                if (cachedConfigurationState?.Result?.Transport == null)
                {
                    return;
                }

                if (cachedConfigurationState.Network == null)
                {
                    return;
                }

                if (!device.NetworkConfig.IsEqual(cachedConfigurationState.Network))
                {
                    return;
                }

                if (channelConfig.DataHash != cachedConfigurationState.DataHash)
                {
                    return;
                }

                // The saved transport reflects the old audio setting: disabling audio is applied
                // to it, but enabling audio is not.
                if (!channelConfig.IsAudioEnabled)
                {
                    cachedConfigurationState.Result.Transport.AudioEnabled = false;
                }

                SetTransport(channelConfig.Id, cachedConfigurationState.Result.Transport);
            }
            catch (Exception ex)
            {
                Logger.Default.LogWarning(ex);
            }
        }

        #region Ptz

        /// <summary>
        /// Set mode updates one axis of the channel's stored speed and sends the combined vector,
        /// so pan and tilt set by separate calls move together; focus is a separate continuous
        /// move. Stop zeroes the matching axes and stops pan/tilt, zoom, or for other properties
        /// all motion. Default turns autofocus on for focus and does nothing for other properties.
        /// </summary>
        private void SetPtzProperty(Device device, DeviceChannel channel, Context context, PTZControlProperty property, PtzPropertySetMode mode, double v1, double v2)
        {
            switch (mode)
            {
                case PtzPropertySetMode.Set:
                    switch (property)
                    {
                        case PTZControlProperty.PanRightAbsolute:
                            {
                                PtzSpeed ptzSpeed;
                                lock (_ptzSpeeds)
                                {
                                    // A missing entry yields a default PtzSpeed, which then gets
                                    // this axis. Example: tilt 0.3 already stored and pan 0.5 set
                                    // gives a vector with pan 0.5 and tilt 0.3.
                                    _ptzSpeeds.TryGetValue(channel.Id, out ptzSpeed);
                                    ptzSpeed.Pan = v1;
                                    _ptzSpeeds[channel.Id] = ptzSpeed;
                                }
                                // The move is sent after the lock is released, so a slow device
                                // call does not hold up speed updates on other channels.
                                ContinuousMove(device, channel, ptzSpeed, context);
                                break;
                            }

                        case PTZControlProperty.TiltUpAbsolute:
                            {
                                PtzSpeed ptzSpeed;
                                lock (_ptzSpeeds)
                                {
                                    _ptzSpeeds.TryGetValue(channel.Id, out ptzSpeed);
                                    ptzSpeed.Tilt = v1;
                                    _ptzSpeeds[channel.Id] = ptzSpeed;
                                }
                                ContinuousMove(device, channel, ptzSpeed, context);
                                break;
                            }

                        case PTZControlProperty.ZoomInAbsolute:
                            {
                                PtzSpeed ptzSpeed;
                                lock (_ptzSpeeds)
                                {
                                    _ptzSpeeds.TryGetValue(channel.Id, out ptzSpeed);
                                    ptzSpeed.Zoom = v1;
                                    _ptzSpeeds[channel.Id] = ptzSpeed;
                                }
                                ContinuousMove(device, channel, ptzSpeed, context);
                                break;
                            }

                        case PTZControlProperty.PanRightAndTiltUpAbsolute:
                            {
                                PtzSpeed ptzSpeed;
                                lock (_ptzSpeeds)
                                {
                                    _ptzSpeeds.TryGetValue(channel.Id, out ptzSpeed);
                                    ptzSpeed.Pan = v1;
                                    ptzSpeed.Tilt = v2;
                                    _ptzSpeeds[channel.Id] = ptzSpeed;
                                }
                                ContinuousMove(device, channel, ptzSpeed, context);
                                break;
                            }

                        case PTZControlProperty.FocusAbsolute:
                            ContinuousFocus(device, channel, v1, context);
                            break;

                        // Unsupported properties throw, and the channel-level Execute passes the
                        // exception back to the caller.
                        default:
                            throw new ArgumentOutOfRangeException(nameof(property), property, null);
                    }

                    break;

                case PtzPropertySetMode.Stop:
                    switch (property)
                    {
                        case PTZControlProperty.FocusAbsolute:
                            device.Client.StopFocus(channel.GetProfileToken(StreamKind.MainStream), context);
                            break;

                        case PTZControlProperty.PanRightAbsolute:
                        case PTZControlProperty.TiltUpAbsolute:
                        case PTZControlProperty.PanRightAndTiltUpAbsolute:
                            lock (_ptzSpeeds)
                            {
                                _ptzSpeeds.TryGetValue(channel.Id, out var ptzSpeed);
                                ptzSpeed.Pan = 0;
                                ptzSpeed.Tilt = 0;
                                _ptzSpeeds[channel.Id] = ptzSpeed;
                            }
                            device.Client.StopMove(channel.GetProfileToken(StreamKind.MainStream), panTilt: true, zoom: false, context);
                            break;

                        case PTZControlProperty.ZoomInAbsolute:
                            lock (_ptzSpeeds)
                            {
                                _ptzSpeeds.TryGetValue(channel.Id, out var ptzSpeed);
                                ptzSpeed.Zoom = 0;
                                _ptzSpeeds[channel.Id] = ptzSpeed;
                            }
                            device.Client.StopMove(channel.GetProfileToken(StreamKind.MainStream), panTilt: false, zoom: true, context);
                            break;

                        // Other properties drop the stored speed entirely and stop both pan/tilt
                        // and zoom.
                        default:
                            lock (_ptzSpeeds)
                            {
                                _ptzSpeeds.Remove(channel.Id);
                            }
                            device.Client.StopMove(channel.GetProfileToken(StreamKind.MainStream), panTilt: true, zoom: true, context);
                            break;
                    }

                    break;

                case PtzPropertySetMode.Default:
                    if (property == PTZControlProperty.FocusAbsolute)
                    {
                        device.Client.SetAutoFocus(
                            channel.GetProfileToken(StreamKind.MainStream),
                            true,
                            context);
                    }

                    break;
            }
        }

        #endregion Ptz
    }
}
