/*
 * Keeps a per-device worker thread that repeatedly reads the device's capabilities and analytics
 * configuration, then drives an ONVIF event monitor until it stops, fails or is cancelled. Each
 * notification message is turned into typed events (motion, digital input, relay output, analytics
 * rule, event-property message). These are mapped to channel indexes through their video source
 * configuration token and raised together through DeviceEventProcessed. A MotionEventTracker
 * created for each monitoring session remembers which motion sources are still active and, on a
 * timer, produces Repeated motion events that go through the same channel mapping. Failures are
 * retried after a growing delay, Process cuts a pending wait short, and Exit is raised whenever
 * the loop ends.
 */
namespace CYNOTECManagedDevices.Onvif.Events
{
    #region using

    using CYNOTECManagedDevices.Infrastructure;
    using CYNOTECManagedDevices.Onvif.Clients;
    using CYNOTECManagedDevices.Serialization;
    using Wcf.MessageContracts.Onvif;
    using Logging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using ManagedUtilities;
    using CYNOTECManagedDevices.Common;
    using Helpers = CYNOTECManagedDevices.Onvif.Helpers;

    #endregion


    /// <summary>
    /// Worker built on ThreadServiceBase whose DoWork runs the retry loop. DeviceEventProcessed is
    /// raised both from message handling and from the tracker's timer callback, which runs on a
    /// thread-pool thread, so its handlers can be called from different threads.
    /// </summary>
    internal class DeviceEventMonitor : ThreadServiceBase
    {
        #region Private Classes

        /// <summary>
        /// Payload of DeviceEventProcessed: one DeviceEvents entry per channel index, where -1
        /// collects events whose video source token is null or could not be matched on a device
        /// with at most one channel.
        /// </summary>
        public class DeviceEventsArgs
        {
            #region Constructors

            public DeviceEventsArgs(Dictionary<int, DeviceEvents> deviceEvents)
            {
                DeviceEvents = deviceEvents;
            }

            #endregion

            #region Public Properties

            public Dictionary<int, DeviceEvents> DeviceEvents { get; }

            #endregion
        }

        /// <summary>
        /// Remembers which motion sources currently report motion and, while any remain, fires
        /// DeviceEventRepeat with Repeated motion events. All state is guarded by _syncLock, and
        /// the timer runs only while at least one entry exists in either map.
        /// </summary>
        private class MotionEventTracker : IDisposable
        {
            /// <summary>
            /// Used as both due time and period of the repeat timer, so the first repeat comes 450
            /// ms after motion starts and then every 450 ms.
            /// </summary>
            static readonly TimeSpan Interval = TimeSpan.FromMilliseconds(450);

            #region Fields

            /// <summary>
            /// Created with only a callback, so it starts without a due time; only CheckTimer and
            /// Dispose start or stop it.
            /// </summary>
            private readonly Timer _timer;
            private bool _isDisposed;
            /// <summary>
            /// Mirrors whether the timer is running, so CheckTimer changes it only on a transition
            /// and does not restart the 450 ms countdown on every update.
            /// </summary>
            private bool _isWorking;


            /// <summary>
            /// Active plain motion sources keyed by topic and data item name; an entry is added on
            /// a true state and removed on false, so a false on one topic leaves another topic's
            /// entry in place.
            /// </summary>
            private readonly Dictionary<(string topic, string name), EventData> _motionData
                = new Dictionary<(string, string), EventData>();
            private readonly object _syncLock = new object();
            /// <summary>
            /// Active analytics motion sources, additionally keyed by video source token, so
            /// Callback can emit one Repeated event per video source.
            /// </summary>
            private readonly Dictionary<(string videoSource, string topic, string name), EventData> _vcaMotionData
                = new Dictionary<(string, string, string), EventData>();
            #endregion

            #region Constructors

            public MotionEventTracker()
            {
                _timer = new Timer(Callback);
            }

            #endregion

            #region Private Methods

            /// <summary>
            /// Serializes the whole tracker under the lock for debug logging; CheckTimer passes
            /// this method itself rather than its result.
            /// </summary>
            private string Debug()
            {
                lock (_syncLock)
                    return Serializer.Default.Serialize(this);
            }

            #endregion

            #region Public Events

            public event EventHandler<DeviceEventArgs> DeviceEventRepeat;

            #endregion

            #region Public Methods

            /// <summary>
            /// Stops the timer under the lock and disposes it afterwards; _isDisposed turns
            /// repeated calls into no-ops and makes a callback that was already queued return
            /// without raising anything.
            /// </summary>
            public void Dispose()
            {
                lock (_syncLock)
                {
                    if (_isDisposed) return;
                    _isDisposed = true;
                    _isWorking = false;
                    _timer.Change(-1, -1);
                }
                _timer.Dispose();
            }

            /// <summary>
            /// Called when the event monitor stops: drops all remembered motion so no Repeated
            /// events outlive the session, and lets CheckTimer stop the timer.
            /// </summary>
            public void Reset()
            {
                lock (_syncLock)
                {
                    if (_isDisposed) return;
                    _motionData.Clear();
                    _vcaMotionData.Clear();
                    CheckTimer();
                }
            }

            /// <summary>
            /// Records the latest state of a plain motion source: true creates the entry or
            /// refreshes its Updated time, false removes it, then the timer is started or stopped
            /// to match whether any motion remains.
            /// </summary>
            public void SetMotion(string topic, string name, bool value)
            {
                Logger.Default.LogDebug($"name = {name} value={value}");
                lock (_syncLock)
                {
                    if (_isDisposed) return;
                    var key = (topic, name);
                    if (value)
                    {
                        if (!_motionData.TryGetValue(key, out var data))
                        {
                            data = new EventData();
                            _motionData[key] = data;
                        }
                        Timestamp timestamp = Timestamp.GetTimestamp();
                        data.Updated = timestamp;
                    }
                    else
                    {
                        _motionData.Remove(key);
                    }
                    CheckTimer();
                }
            }

            /// <summary>
            /// Same as SetMotion for analytics rule motion; the video source token is part of the
            /// key and may be null.
            /// </summary>
            public void SetVcaMotion(string videoSource, string topic, string name, bool value)
            {
                Logger.Default.LogDebug($"name = {name} value={value}");
                lock (_syncLock)
                {
                    if (_isDisposed) return;
                    var key = (videoSource, topic, name);
                    if (value)
                    {
                        if (!_vcaMotionData.TryGetValue(key, out var data))
                        {
                            data = new EventData();
                            _vcaMotionData[key] = data;
                        }
                        Timestamp timestamp = Timestamp.GetTimestamp();
                        data.Updated = timestamp;
                    }
                    else
                    {
                        _vcaMotionData.Remove(key);
                    }
                    CheckTimer();
                }
            }

            #endregion

            #region Protected Methods

            protected virtual void OnRepeated(DeviceEventArgs e)
            {
                DeviceEventRepeat?.Invoke(this, e);
            }

            #endregion

            #region Private Methods

            /// <summary>
            /// Runs on the timer's thread-pool thread. Removes entries whose Timeout compares less
            /// than the current timestamp, then builds one Repeated motion event per distinct video
            /// source among analytics entries, plus one token-less event when plain motion is
            /// active. The event is raised after the lock is released, so handlers run without
            /// holding _syncLock.
            /// </summary>
            private void Callback(object state)
            {
                Timestamp timeStamp = Timestamp.GetTimestamp();
                var deviceEvents = new List<DeviceEvent>();
                lock (_syncLock)
                {
                    // A callback already queued when Dispose ran exits here.
                    if (_isDisposed) return;

                    foreach (var data in _motionData.Where(x => x.Value.Timeout < timeStamp).ToList())
                    {
                        _motionData.Remove(data.Key);
                    }

                    foreach (var data in _vcaMotionData.Where(x => x.Value.Timeout < timeStamp).ToList())
                    {
                        _vcaMotionData.Remove(data.Key);
                    }

                    // Example: analytics entries for sources "A", "A" and "B" give two events, one
                    // for "A" and one for "B".
                    foreach (var videoSource in _vcaMotionData.Select(x => x.Key.videoSource).Distinct())
                    {
                        deviceEvents.Add(new MotionEvent(Operation.Repeated) {
                            VideoSourceConfigurationToken = videoSource
                        });
                    }

                    // The token-less event is added only when every event so far has a token. All
                    // is true on an empty list, so plain motion alone still yields one event,
                    // while an analytics entry with a null video source already supplies a
                    // token-less event and suppresses a second one.
                    if (_motionData.Count > 0)
                        if (deviceEvents.All(x => x.VideoSourceConfigurationToken != null))
                            deviceEvents.Add(new MotionEvent(Operation.Repeated));

                    // Expiry may have emptied both maps, in which case this stops the timer.
                    CheckTimer();
                }

                if (deviceEvents.Any()) OnRepeated(new DeviceEventArgs(deviceEvents));
            }

            /// <summary>
            /// Starts the timer with a 450 ms due time and period when motion appears and stops it
            /// when none remains. It is called with _syncLock already held, which the lock
            /// statement allows because it is reentrant on the same thread.
            /// </summary>
            private void CheckTimer()
            {
                lock (_syncLock)
                {
                    Logger.Default.LogDebug(Debug);
                    bool hasMotion = _motionData.Any() || _vcaMotionData.Any();
                    if (hasMotion == _isWorking) return;
                    if (hasMotion)
                    {
                        _timer.Change(Interval, Interval);
                        _isWorking = true;
                    }
                    else
                    {
                        _timer.Change(-1, -1);
                        _isWorking = false;
                    }
                }
            }

            #endregion

            #region Nested types

            /// <summary>
            /// Payload of DeviceEventRepeat; Callback fills the list only with Repeated MotionEvent
            /// instances.
            /// </summary>
            public class DeviceEventArgs : EventArgs
            {
                #region Constructors

                public DeviceEventArgs(IList<DeviceEvent> deviceEvents)
                {
                    DeviceEvents = deviceEvents;
                }

                #endregion

                #region Public Properties

                public IList<DeviceEvent> DeviceEvents { get; }

                #endregion
            }

            /// <summary>
            /// Per-source timing record; Updated is set to the current timestamp on every true
            /// state, and Callback removes entries whose Timeout is earlier than now.
            /// </summary>
            public class EventData
            {
                #region Fields

                public TimeSpan? Timeout;
                public TimeSpan Updated;

                #endregion
            }

            #endregion
        }

        /// <summary>
        /// Parsed form of one notification; EventType is fixed by each subclass's constructor and
        /// is what ProcessDeviceEvent switches on before casting to the subclass.
        /// </summary>
        private abstract class DeviceEvent
        {
            #region Constructors

            protected DeviceEvent(DeviceEventType eventType, Operation operation)
            {
                EventType = eventType;
                Operation = operation;
            }

            #endregion

            #region Public Properties

            public DeviceEventType EventType { get; }

            /// <summary>
            /// ProcessDeviceEvents uses this to pick a channel index; null means the event is not
            /// tied to a video source and goes to channel -1.
            /// </summary>
            public string VideoSourceConfigurationToken { get; set; }

            public Operation Operation { get; }

            #endregion

            #region Public Methods

            /// <summary>
            /// Used only to build log text.
            /// </summary>
            public virtual string GetText()
            {
                return $"Class={GetType()} EventType={EventType} VideoSourceConfigurationToken={VideoSourceConfigurationToken}";
            }

            #endregion
        }

        /// <summary>
        /// Analytics event whose Name is either a rule id or an event-property message id;
        /// ProcessDeviceEvent appends it to the channel's VcaEvents list.
        /// </summary>
        private class VcaEvent : DeviceEvent
        {
            #region Constructors

            public VcaEvent(string name, Operation operation)
                : base(DeviceEventType.Vca, operation)
            {
                Name = name;
            }

            #endregion

            #region Public Properties

            public string Name { get; }

            #endregion

            #region Public Methods

            public override string GetText()
            {
                return $"VcaEvent EventType={EventType} VideoSourceToken={VideoSourceConfigurationToken} Name={Name}";
            }

            #endregion
        }

        /// <summary>
        /// Input state change keyed by input token; within one batch a later event for the same
        /// token overwrites the earlier value.
        /// </summary>
        private class DigitalInputEvent : DeviceEvent
        {
            #region Constructors

            public DigitalInputEvent(string token, bool value, Operation operation)
                : base(DeviceEventType.DigitalInput, operation)
            {
                Token = token;
                Value = value;
            }

            #endregion

            #region Public Properties

            public string Token { get; }

            public bool Value { get; }

            #endregion

            #region Public Methods

            public override string GetText()
            {
                return
                    $"DigitalInputEvent EventType={EventType} VideoSourceToken={VideoSourceConfigurationToken} Token={Token} Value={Value}";
            }

            #endregion
        }

        /// <summary>
        /// Relay state keyed by relay token, collapsed per token in the same way as
        /// DigitalInputEvent.
        /// </summary>
        private class DigitalOutputEvent : DeviceEvent
        {
            #region Constructors

            public DigitalOutputEvent(string token, bool value, Operation operation)
                : base(DeviceEventType.DigitalOutput, operation)
            {
                Token = token;
                Value = value;
            }

            #endregion

            #region Public Properties

            public string Token { get; }

            public bool Value { get; }

            #endregion

            #region Public Methods

            public override string GetText()
            {
                return
                    $"DigitalOutputEvent EventType={EventType} VideoSourceToken={VideoSourceConfigurationToken} Token={Token} Value={Value}";
            }

            #endregion
        }

        /// <summary>
        /// Carries no data beyond its operation; it only causes the channel's MotionInfo to be set.
        /// </summary>
        private class MotionEvent : DeviceEvent
        {
            #region Constructors

            public MotionEvent(Operation operation)
                : base(DeviceEventType.Motion, operation)
            {
            }

            #endregion
        }


        private enum DeviceEventType
        {
            #region Public Constants

            Vca,
            DigitalInput,
            DigitalOutput,
            Motion

            #endregion
        }

        private enum EventCategory
        {
            Unknown,
            Motion,
            DigitalInput,
            DigitalOutput
        }

        private enum TopicCategory
        {
            Unknown,
            Device,
            VideoSource
        }

        #endregion

        #region Non-Public Properties

        /// <summary>
        /// Process sets this to wake DoWork's retry wait early. Because it auto-resets, the wait
        /// that sees the signal consumes it, and a signal set while the event monitor runs stays
        /// pending until the next wait.
        /// </summary>
        private readonly AutoResetEvent _forceEvent = new AutoResetEvent(false);

        private readonly Device _device;

        /// <summary>
        /// Counts thread starts for thread names and is incremented atomically in GetThreadName.
        /// </summary>
        private int _startCount;

        #endregion

        #region Constructors

        /// <summary>
        /// A null device is rejected at once because DoWork depends on its context, client and
        /// cancellation token.
        /// </summary>
        public DeviceEventMonitor(Device device)
            : base(false)
        {
            _device = device ?? throw new ArgumentNullException(nameof(device));
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Raised once for each parsed batch or repeat batch that produced at least one channel
        /// entry.
        /// </summary>
        public event EventHandler<DeviceEventsArgs> DeviceEventProcessed;
        /// <summary>
        /// Raised with every raw notification batch before any parsing, even when nothing in it is
        /// recognised.
        /// </summary>
        public event EventHandler<NotificationMessageEventArgs> MessageReceived;
        /// <summary>
        /// Passed to CommunicationError subscribers; setting ExitMonitor to true ends DoWork
        /// instead of retrying.
        /// </summary>
        public class CommunicationErrorEventArgs
        {
            #region Public Properties

            public bool ExitMonitor { get; set; }

            #endregion
        }

        public event EventHandler<CommunicationErrorEventArgs> CommunicationError;

        /// <summary>
        /// Passed to Exit; NotSupported is true only when the device lacks an events capability,
        /// lacks an events address, or answered with a not-supported fault.
        /// </summary>
        public class ExitEventArgs
        {
            #region Public Properties

            public bool NotSupported { get; set; }

            #endregion
        }

        public event EventHandler<ExitEventArgs> Exit;

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts the worker. When the base Start returns false and force is set, Process signals
        /// the force event so the loop's next retry wait ends immediately.
        /// </summary>
        public void Start(bool force)
        {
            if (!Start() && force)
            {
                Process();

            }
        }

        /// <summary>
        /// Does not interrupt a running event monitor; it only shortens or skips the next wait
        /// between attempts.
        /// </summary>
        public void Process()
        {
            _forceEvent.Set();
        }

        #endregion

        #region Non-Public Methods
        /// <summary>
        /// Disposes the force event only on explicit disposal, then lets the base class finish.
        /// </summary>
        protected override void OnDispose(bool disposing)
        {
            if (disposing)
                _forceEvent.Dispose();
            base.OnDispose(disposing);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Step function for the retry delay: a positive interval doubles, clamped to
        /// TimeSpan.MaxValue ticks so the multiplication cannot overflow a TimeSpan, and zero
        /// becomes 250 ms. Traced from zero: 0, then 250 ms, 500 ms, 1 s, 2 s, and so on.
        /// </summary>
        private static Delay GetDefaultDelay()
        {
            return new Delay(TimeSpan.Zero, TimeSpan.FromSeconds(20), span => span > TimeSpan.Zero
                ? TimeSpan.FromTicks(Math.Min(span.Ticks * 2, TimeSpan.MaxValue.Ticks))
                : TimeSpan.FromMilliseconds(250));
        }

        /// <summary>
        /// Worker loop: each pass checks capabilities, loads analytics configuration, builds an
        /// event monitor and runs it until it returns. Any failure other than cancellation or a
        /// not-supported condition leads to a wait and another pass. All logging inside runs in a
        /// scope carrying the device id and host, and Exit is raised from the finally block however
        /// the loop ends.
        /// </summary>
        protected override void DoWork(CancellationToken cancellationToken)
        {
            ILogger logger = Logger.Default;
            var properties = new Dictionary<string, object>();
            properties.Add("DeviceId", _device.DeviceId);
            properties.Add("Host", _device.NetworkConfig.GetHostLogString());
            using (logger.BeginScope(properties))
            {
                // Set before each return that means the device cannot deliver events, and reported
                // through ExitEventArgs.
                bool notSupported = false;
                try
                {
                    Delay delay = GetDefaultDelay();
                    #region cycle


                    while (!cancellationToken.IsCancellationRequested &&
                           !_device.CancellationToken.IsCancellationRequested)
                    {
                        try
                        {
                            Context context = _device.GetContext(cancellationToken);
                            Capabilities9 capabilities = _device.Client.GetDeviceCapabilities(context);
                            // A device without an events capability cannot be monitored, so the
                            // loop ends instead of retrying.
                            if (capabilities.Events == null)
                            {
                                Logger.Default.LogWarning("Device does not provide Events. Exit monitoring.");
                                notSupported = true;
                                return;
                            }

                            if (string.IsNullOrEmpty(capabilities.Events?.XAddr))
                            {
                                Logger.Default.LogWarning("Device does not provide Events.XAddr. Exit monitoring.");
                                notSupported = true;
                                return;
                            }

                            // Missing pull point support is only logged; monitoring still
                            // proceeds.
                            if (capabilities.Events?.WSPullPointSupport != true)
                            {
                                Logger.Default.LogInformation("Device does not support pull point subscription.");
                            }

                            AnalyticsConfiguration analyticsConfiguration = _device.Client.GetAnalyticsConfiguration(context);
                            // Monitoring continues without analytics configuration. In that case
                            // only motion, digital input and relay messages are parsed, and
                            // repeated motion events are dropped because their handler needs the
                            // channel map.
                            if (analyticsConfiguration == null)
                            {
                                Logger.Default.LogInformation(
                                    "Video analytics configuration is missing or could not be loaded. VCA events will not be processed.");
                            }

                            EventMonitor eventMonitor = _device.Client.GetEventMonitor(context);
                            // Copied from the client options on every pass.
                            eventMonitor.PullMessageLimit = _device.Client.OnvifClientOptions.PullMessageLimit;
                            // Reset only after capabilities, configuration and the monitor were
                            // all obtained, so failures before this point keep increasing the
                            // delay.
                            delay.Reset();
                            // A fresh tracker is created for each session; disposing it when
                            // Monitor returns stops its timer, so a finished session raises no
                            // more repeats.
                            using (var motionEventTracker = new MotionEventTracker())
                            {
                                Logger.Default.LogInformation("Event monitoring started");
                                Monitor(motionEventTracker, analyticsConfiguration, eventMonitor, cancellationToken);
                            }
                        }
                        catch (OperationCanceledException ex)
                        {
                            // Cancellation during any call ends the loop without being treated as
                            // an error.
                            Logger.Default.LogDebug(ex);
                            return;
                        }
                        catch (OutOfMemoryException)
                        {
                            // Out-of-memory is rethrown rather than retried.
                            throw;
                        }
                        catch (Exception ex)
                        {
                            Logger.Default.LogInformation(ex);
                            var fault = ex as OnvifFaultException;
                            // A not-supported fault from any call in the pass is treated as
                            // permanent, so the loop exits with NotSupported set.
                            if (fault != null && MessageFaultHelper.IsNotSupported(fault.Code))
                            {
                                Logger.Default.LogWarning("Device does not support a required method. Exit monitoring.");
                                notSupported = true;
                                return;
                            }


                            // Subscribers are consulted only for communication exceptions and only
                            // when Increase returns false; other failures are retried after the
                            // wait without asking anyone.
                            if (!delay.Increase() && Helpers.IsCommunicationException(ex))
                            {
                                var eventArgs = new CommunicationErrorEventArgs();
                                OnCommunicationError(eventArgs);
                                if (eventArgs.ExitMonitor)
                                {
                                    Logger.Default.LogInformation("Communication error. Cancel requested. Exit monitoring.");
                                    return;
                                }
                            }
                        }


                        // Logged only for a positive wait; a zero interval makes WaitAny return at
                        // once unless a handle is already signalled.
                        if (delay.Interval > TimeSpan.Zero)
                        {
                            Logger.Default.LogTrace($"Wait {delay.Interval.TotalMilliseconds} ms");
                        }


                        try
                        {
                            // Index 0 is the cancellation handle, so cancellation ends the loop;
                            // index 1 (force) or a timeout continues to the next pass.
                            if (WaitHandle.WaitAny(new[] { cancellationToken.WaitHandle, _forceEvent },
                                delay.Interval) == 0)
                            {
                                return;
                            }

                            // Drops a force signal that arrived after the wait ended by timeout,
                            // so it does not skip the following wait.
                            ResetForce();
                        }
                        catch
                        {
                            // A failing wait, for example on a disposed handle, ends the loop.
                            return;
                        }
                    }

                    #endregion
                }
                finally
                {
                    // Leaves no pending force signal behind for a later start.
                    ResetForce();
                    // Raised on every exit path, including exceptions that propagate out of the
                    // loop.
                    OnExit(new ExitEventArgs() { NotSupported = notSupported });
                }
            }
        }

        private void ResetForce()
        {
            _forceEvent.Reset();
        }

        /// <summary>
        /// Wires the session's tracker and event monitor together for the duration of Run, which
        /// blocks until the monitor finishes. The handlers are local functions, so they capture
        /// this session's configuration and tracker, and the finally block detaches them even when
        /// Run throws.
        /// </summary>
        private void Monitor(MotionEventTracker motionEventTracker,
                                    AnalyticsConfiguration analyticConfiguration, EventMonitor eventMonitor, CancellationToken cancellationToken)
        {
            void MotionEventTracker_DeviceEventRepeat(object sender, MotionEventTracker.DeviceEventArgs args)
            {
                // Repeats need the channel map, so they are dropped when the analytics
                // configuration or its Channels is missing.
                if (analyticConfiguration?.Channels != null)
                    ProcessDeviceEvents(args.DeviceEvents, analyticConfiguration.Channels);
            }

            void EventMonitorOnMessageReceived(object sender, NotificationMessageEventArgs args)
            {
                OnNotificationMessageReceived(args, analyticConfiguration, motionEventTracker);
            }

            void MonitorOnStopped(object sender, EventArgs args)
            {
                // Clears remembered motion when the monitor stops; otherwise the timer would keep
                // producing repeats for a stopped subscription.
                motionEventTracker.Reset();
            }

            motionEventTracker.DeviceEventRepeat += MotionEventTracker_DeviceEventRepeat;
            eventMonitor.MessageReceived += EventMonitorOnMessageReceived;
            eventMonitor.Stopped += MonitorOnStopped;
            try
            {
                eventMonitor.Run(cancellationToken);
            }
            finally
            {
                eventMonitor.Stopped -= MonitorOnStopped;
                eventMonitor.MessageReceived -= EventMonitorOnMessageReceived;
                motionEventTracker.DeviceEventRepeat -= MotionEventTracker_DeviceEventRepeat;
            }
        }

        /// <summary>
        /// Logging only; the base class performs the start handling.
        /// </summary>
        protected override void OnStarted()
        {
            Logger.Default.LogDebug("");
            base.OnStarted();
        }

        protected override void OnStopped(StoppedEventArgs eventArgs)
        {
            Logger.Default.LogDebug($"IsCancelled:{eventArgs.IsCancelled}");
            base.OnStopped(eventArgs);
        }

        /// <summary>
        /// Each start gets a fresh number; for example, the first start of device 7 is named
        /// "EventMonitorThread [DeviceId=7, Start=1]".
        /// </summary>
        protected override string GetThreadName()
        {
            int id = Interlocked.Increment(ref _startCount);
            return $"EventMonitorThread [DeviceId={_device.DeviceId}, Start={id}]";
        }

        /// <summary>
        /// Logged as a warning before the base handling runs.
        /// </summary>
        protected override void OnExceptionOccurred(ExceptionOccurredEventArgs e)
        {
            Logger.Default.LogWarning(e.Exception);
            base.OnExceptionOccurred(e);
        }

        protected virtual void OnDeviceEventProcessed(DeviceEventsArgs e)
        {
            DeviceEventProcessed?.Invoke(this, e);
        }

        protected virtual void OnMessageReceived(NotificationMessageEventArgs e)
        {
            MessageReceived?.Invoke(this, e);
        }

        /// <summary>
        /// Raises the raw batch first, then parses each message separately, so an exception in one
        /// message is logged and the rest still count. The whole batch goes to ProcessDeviceEvents
        /// in one call. Without analytics configuration an empty channel map is used, under which
        /// every event that carries a token falls to channel -1.
        /// </summary>
        private void OnNotificationMessageReceived(NotificationMessageEventArgs ea,
            AnalyticsConfiguration analyticConfiguration, MotionEventTracker motionEventTracker)
        {
            OnMessageReceived(ea);
            Logger.Default.LogDebug(() => $"Received {ea.NotificationMessages?.Length ?? 0} message(s).");

            var deviceEvents = new List<DeviceEvent>();
            foreach (NotificationMessageHolderType messageHolder in ea.NotificationMessages ?? Array.Empty<NotificationMessageHolderType>())
            {
                try
                {
                    Logger.Default.LogDebug(() => $"Notification Message:\r\n{XmlUtils.FormatXml(messageHolder?.Message?.OuterXml)}");
                    if (messageHolder == null) continue;
                    Logger.Default.LogTrace(() => "Message parsing started");
                    // ToList runs the lazy parser once, so the events logged and the count
                    // reported come from a single enumeration.
                    var parsed = ParseMessage(messageHolder, analyticConfiguration, motionEventTracker).Where(x => x != null).ToList();
                    foreach (DeviceEvent deviceEvent in parsed)
                    {
                        Logger.Default.LogDebug(() => $"Event created: {deviceEvent.GetText()?.ReplaceNewLinesWithSpace()}");
                        deviceEvents.Add(deviceEvent);
                    }

                    Logger.Default.LogTrace(() => $"Message parsing complete: {parsed.Count} event(s) created.");
                }
                catch (Exception ex)
                {
                    Logger.Default.LogWarning(ex);
                }
            }

            ProcessDeviceEvents(deviceEvents, analyticConfiguration?.Channels ?? new Dictionary<string, int>());
        }


        /// <summary>
        /// Recognises physical and virtual input topics by case-insensitive substring. It requires
        /// an InputToken source item with a value and a LogicalState data item. A state that
        /// XmlUtils cannot read as boolean is reported as false rather than dropped.
        /// </summary>
        private bool TryParseDigitalInputMessage(string topic, Message message, out DeviceEvent deviceEvent)
        {
            if (!topic.Contains("Device/Trigger/DigitalInput", StringComparison.OrdinalIgnoreCase) &&
                    !topic.Contains("Device/VirtualInput", StringComparison.OrdinalIgnoreCase))
            {
                deviceEvent = null;
                return false;
            }


            ItemListSimpleItem sourceInputToken = message.Source?.SimpleItem?.FirstOrDefault(x =>
                string.Equals(x.Name, "InputToken", StringComparison.OrdinalIgnoreCase));
            ItemListSimpleItem logicalState = message.Data?.SimpleItem?.FirstOrDefault(x =>
                string.Equals(x.Name, "LogicalState", StringComparison.OrdinalIgnoreCase));
            if (sourceInputToken == null)
            {
                Logger.Default.LogDebug("InputToken source not found");
                deviceEvent = null;
                return false;
            }

            if (sourceInputToken.Value == null)
            {
                Logger.Default.LogDebug("ReferenceToken is null");
                deviceEvent = null;
                return false;
            }

            if (logicalState == null)
            {
                Logger.Default.LogDebug("LogicalState data not found");
                deviceEvent = null;
                return false;
            }


            bool parsed = XmlUtils.ParseAsBool(logicalState.Value).GetValueOrDefault();
            Logger.Default.LogDebug("InputToken={0}, Value={1}", sourceInputToken.Value, parsed);
            deviceEvent = new DigitalInputEvent(sourceInputToken.Value, parsed, message.GetOperation());
            return true;
        }

        /// <summary>
        /// Recognises relay topics and requires a RelayToken source item and a LogicalState data
        /// item. The state maps "active" to true, "inactive" to false, and any integer to whether
        /// it is non-zero, so "2" gives true and "0" gives false. Other text, such as "true",
        /// yields no event.
        /// </summary>
        private bool TryParseDigitalOutputMessage(string topic, Message message, out DeviceEvent deviceEvent)
        {
            if (message == null) throw new ArgumentNullException(nameof(message));
            if (!topic.Contains("Device/Trigger/Relay", StringComparison.OrdinalIgnoreCase))
            {
                deviceEvent = null;
                return false;
            }


            if (message.Source?.SimpleItem == null)
            {
                Logger.Default.LogDebug("No source");
                deviceEvent = null;
                return false;
            }

            if (message.Data?.SimpleItem == null)
            {
                Logger.Default.LogDebug("No data");
                deviceEvent = null;
                return false;
            }

            ItemListSimpleItem relayToken = message.Source.SimpleItem.FirstOrDefault(x =>
                string.Equals(x.Name, "RelayToken", StringComparison.OrdinalIgnoreCase));
            if (relayToken != null)
            {
                ItemListSimpleItem logicalState = message.Data.SimpleItem.FirstOrDefault(x =>
                    string.Equals(x.Name, "LogicalState", StringComparison.OrdinalIgnoreCase));
                if (logicalState != null)
                {
                    bool? value;
                    if (string.Equals(logicalState.Value, "active", StringComparison.OrdinalIgnoreCase))
                        value = true;
                    else if (string.Equals(logicalState.Value, "inactive", StringComparison.OrdinalIgnoreCase))
                        value = false;
                    else if (!int.TryParse(logicalState.Value, out var number))
                        value = default;
                    else
                        value = number != 0;

                    if (value != null)
                    {
                        Logger.Default.LogDebug("Set RelayToken={0}, RelayLogicalState={1}, Value={2}", relayToken.Value,
                                    logicalState.Value, value);
                        deviceEvent = new DigitalOutputEvent(relayToken.Value, value.Value, message.GetOperation());
                        return true;
                    }

                    Logger.Default.LogDebug("Failed to parse RelayToken={0}, RelayLogicalState={1}", relayToken.Value,
                                logicalState.Value);
                }
            }
            else
            {
                Logger.Default.LogDebug("Ignored, relay token is empty");
            }

            deviceEvent = null;
            return false;
        }

        /// <summary>
        /// Handles analytics event-property messages, looked up by topic with its namespace prefix
        /// removed. If the description declares no boolean data item, every occurrence becomes an
        /// event named by the message id. Otherwise an event is produced only for the first
        /// described boolean item that parses true, so each message yields at most one event.
        /// </summary>
        private IEnumerable<DeviceEvent> ParseEventMessage(string topic, Message message,
                            AnalyticsConfiguration analyticsConfiguration, MotionEventTracker motionEventTracker)
        {
            if (topic == null) throw new ArgumentNullException(nameof(topic));
            if (message == null) throw new ArgumentNullException(nameof(message));
            if (analyticsConfiguration == null)
                throw new ArgumentNullException(nameof(analyticsConfiguration));


            EventPropertiesConfiguration eventConfiguration = analyticsConfiguration.EventPropertiesConfiguration;


            ItemListSimpleItem[] sourceItems = message.Source?.SimpleItem;
            ItemListSimpleItem[] dataItems = message.Data?.SimpleItem;
            string videoSourceConfigurationToken = sourceItems?.FirstOrDefault(x =>
                        string.Equals(x.Name, "VideoSourceConfigurationToken", StringComparison.OrdinalIgnoreCase))?.Value;
            string videoAnalyticsConfigurationToken = sourceItems?.FirstOrDefault(x =>
                        string.Equals(x.Name, "VideoAnalyticsConfigurationToken", StringComparison.OrdinalIgnoreCase))
                    ?.Value;
            Logger.Default.LogTrace(
                        $"VideoSourceConfigurationToken={videoSourceConfigurationToken} VideoAnalyticsConfigurationToken={videoAnalyticsConfigurationToken}");


            string cleanTopic = XmlUtils.RemoveNsPrefix(topic);
            MessageDescription messageConfiguration = eventConfiguration.FindMessageByCleanTopic(cleanTopic);
            if (messageConfiguration == null)
            {
                Logger.Default.LogDebug(
                            $"Message not found. Topic={topic} VideoSourceConfigurationToken={videoSourceConfigurationToken} VideoAnalyticsConfigurationToken={videoAnalyticsConfigurationToken}");
                yield break;
            }

            if (!messageConfiguration.IsSupported)
            {
                Logger.Default.LogDebug(
                            $"Message not supported. Topic={topic} VideoSourceConfigurationToken={videoSourceConfigurationToken} VideoAnalyticsConfigurationToken={videoAnalyticsConfigurationToken}");
                yield break;
            }

            // Only a true result counts; a null anywhere in the chain yields null and also takes
            // this branch.
            if (!(messageConfiguration.ConfigDescriptionMessages?.Data?.SimpleItemDescription?.Any(x =>
                       XmlDataTypeConverter.Default.GetXmlDataType(x.Type?.Name) == XmlDataTypeConverter.XmlDataType.Boolean) == true))
            {
                Logger.Default.LogDebug(
                            "Triggered = {3}. VideoSourceConfigurationToken={0} VideoAnalyticsConfigurationToken={1}",
                            videoSourceConfigurationToken, videoAnalyticsConfigurationToken, "always");
                yield return new VcaEvent(messageConfiguration.Id, message.GetOperation())
                {
                    VideoSourceConfigurationToken = videoSourceConfigurationToken
                };
            }
            else if (dataItems != null)
            {
                // Reaching this loop means the check above found a boolean description, so Data
                // and SimpleItemDescription are non-null when they are searched below.
                foreach (ItemListSimpleItem simpleItem in dataItems)
                {
                    if (simpleItem != null)
                    {
                        string name = simpleItem.Name;
                        string sValue = simpleItem.Value;
                        // Names are matched exactly and case-sensitively here, unlike the source
                        // item lookups above; items without a description are skipped.
                        ItemListDescriptionSimpleItemDescription itemDescription = messageConfiguration.ConfigDescriptionMessages.Data.SimpleItemDescription.FirstOrDefault(x => x.Name == name);
                        if (itemDescription != null)
                        {
                            string typeName = itemDescription.Type?.Name;
                            XmlDataTypeConverter.XmlDataType type = XmlDataTypeConverter.Default.GetXmlDataType(typeName);
                            // A non-boolean item is logged and the loop moves on to the next item.
                            if (type != XmlDataTypeConverter.XmlDataType.Boolean)
                            {
                                Logger.Default.LogDebug(
                                    "Unsupported xml data type {3}. VideoSourceConfigurationToken={0} VideoAnalyticsConfigurationToken={1} Name={2}",
                                    videoSourceConfigurationToken, videoAnalyticsConfigurationToken, name, typeName);
                            }
                            else
                            {
                                object value = XmlDataTypeConverter.Default.Parse(sValue, type);
                                bool bValue = Convert.ToBoolean(value);
                                Logger.Default.LogDebug(
                                    "Triggered = {3}. VideoSourceConfigurationToken={0} VideoAnalyticsConfigurationToken={1} Name={2}",
                                    videoSourceConfigurationToken, videoAnalyticsConfigurationToken, name, bValue);
                                if (bValue)
                                {
                                    yield return new VcaEvent(messageConfiguration.Id, message.GetOperation())
                                    {
                                        VideoSourceConfigurationToken = videoSourceConfigurationToken
                                    };

                                    // Stops after the first triggered item so one message produces
                                    // at most one event.
                                    break;
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Parses one notification holder. The topic is the inner text of the first topic element
        /// and must stay non-blank after its namespace prefix is removed, so a topic that is only a
        /// prefix is rejected. The payload is read as an ONVIF schema Message. The motion, digital
        /// input and relay parsers are then tried in that order, and the first one that yields an
        /// event wins. The analytics rule and event-property parsers run afterwards, so one message
        /// can give several events.
        /// </summary>
        private IEnumerable<DeviceEvent> ParseMessage(NotificationMessageHolderType messageHolder,
                            AnalyticsConfiguration analyticsConfiguration, MotionEventTracker motionEventTracker)
        {
            if (messageHolder == null) throw new ArgumentNullException(nameof(messageHolder));
            Logger.Default.LogTrace(() => XmlUtils.FormatXml(messageHolder.Message?.OuterXml) ?? "");

            if (messageHolder.Message == null)
            {
                Logger.Default.LogTrace("message = null");
                yield break;
            }

            if (messageHolder.Topic?.Any == null)
            {
                Logger.Default.LogTrace("No topic specified");
                yield break;
            }


            string topic = messageHolder.Topic.Any.FirstOrDefault()?.InnerText;
            if (string.IsNullOrWhiteSpace(topic))
            {
                Logger.Default.LogTrace("No topic specified");
                yield break;
            }

            if (string.IsNullOrWhiteSpace(topic.RemoveNsPrefix()))
            {
                Logger.Default.LogTrace("No topic specified");
                yield break;
            }

            Message message = XmlUtils.Deserialize<Message>(messageHolder.Message, "http://www.onvif.org/ver10/schema");
            // A motion message with state false returns true but no event, so it falls through to
            // the other two parsers, whose own substring checks reject motion topics.
            if (TryParseMotionMessage(topic, message, motionEventTracker, out DeviceEvent deviceEvent) && deviceEvent != null)
            {
                yield return deviceEvent;
            }
            else if (TryParseDigitalInputMessage(topic, message, out deviceEvent) && deviceEvent != null)
            {
                yield return deviceEvent;
            }
            else if (TryParseDigitalOutputMessage(topic, message, out deviceEvent) && deviceEvent != null)
            {
                yield return deviceEvent;
            }

            // Without analytics configuration the two configuration-based parsers are skipped;
            // both throw on a null configuration.
            if (analyticsConfiguration == null) yield break;
            {
                foreach (DeviceEvent parsedMessage in ParseVcaMessage(topic, message, analyticsConfiguration, motionEventTracker).Where(parsedMessage => parsedMessage != null))
                {
                    yield return parsedMessage;
                }

                foreach (DeviceEvent parsedMessage in ParseEventMessage(topic, message, analyticsConfiguration, motionEventTracker).Where(parsedMessage => parsedMessage != null))
                {
                    yield return parsedMessage;
                }
            }
        }

        /// <summary>
        /// Recognises motion topics and reads the first data item named State, motion or
        /// MotionActive. Every parsable value updates the tracker, keyed by topic and item name,
        /// and returns true, but only true creates an event; false just clears the tracker entry. A
        /// missing or unparsable item returns false and leaves the tracker unchanged.
        /// </summary>
        private bool TryParseMotionMessage(string topic, Message message, MotionEventTracker motionEventTracker,
                    out DeviceEvent deviceEvent)
        {
            if (!topic.Contains("VideoSource/MotionDetection", StringComparison.OrdinalIgnoreCase) &&
                        !topic.Contains("VideoSource/MotionAlarm", StringComparison.OrdinalIgnoreCase))
            {
                deviceEvent = null;
                return false;
            }


            deviceEvent = default;
            ItemListSimpleItem simpleItem = message.Data?.SimpleItem?.FirstOrDefault(x =>
                               string.Equals(x.Name, "State", StringComparison.OrdinalIgnoreCase) ||
                               string.Equals(x.Name, "motion", StringComparison.OrdinalIgnoreCase) ||
                               string.Equals(x.Name, "MotionActive", StringComparison.OrdinalIgnoreCase));
            if (simpleItem == null) return false;
            if (!XmlUtils.TryParseAsBool(simpleItem.Value, out bool value)) return false;

            motionEventTracker.SetMotion(topic, simpleItem.Name, value);
            if (value)
            {
                deviceEvent = new MotionEvent(message.GetOperation());
            }

            return true;
        }

        /// <summary>
        /// Handles analytics rule messages. The rule is found through FindRule from the Rule or
        /// RuleName source item, the video rule token and the topic. A message without data items
        /// counts as triggered; otherwise the first described boolean item that is true yields one
        /// event. Motion-detector rules also feed every boolean value, including false, to the
        /// tracker.
        /// </summary>
        private IEnumerable<DeviceEvent> ParseVcaMessage(string topic, Message message,
            AnalyticsConfiguration analyticsConfiguration, MotionEventTracker motionEventTracker)
        {
            if (topic == null) throw new ArgumentNullException(nameof(topic));
            if (message == null) throw new ArgumentNullException(nameof(message));
            if (analyticsConfiguration == null)
                throw new ArgumentNullException(nameof(analyticsConfiguration));
            if (motionEventTracker == null)
                throw new ArgumentNullException(nameof(motionEventTracker));

            AnalyticsRuleConfiguration analyticsRuleConfiguration = analyticsConfiguration.AnalyticsRuleConfiguration;

            ItemListSimpleItem[] sourceItems = message.Source?.SimpleItem;
            ItemListSimpleItem[] dataItems = message.Data?.SimpleItem;

            // "Rule" takes precedence over "RuleName" when both are present.
            var ruleItem = sourceItems?.FirstOrDefault(x =>
                               string.Equals(x.Name, "Rule", StringComparison.OrdinalIgnoreCase)) ??
                           sourceItems?.FirstOrDefault(x =>
                               string.Equals(x.Name, "RuleName", StringComparison.OrdinalIgnoreCase));
            string ruleId = ruleItem?.Value;
            string videoSourceConfigurationToken = sourceItems?.FirstOrDefault(x =>
                string.Equals(x.Name, "VideoSourceConfigurationToken", StringComparison.OrdinalIgnoreCase))?.Value;
            string videoRuleToken = sourceItems?.FirstOrDefault(x =>
                string.Equals(x.Name, "VideoRuleConfigurationToken", StringComparison.OrdinalIgnoreCase))?.Value;
            Logger.Default.LogTrace("VideoSourceConfigurationToken={0} VideoRuleConfigurationToken={1} Rule={2}",
                        videoSourceConfigurationToken, videoRuleToken, ruleId);
            Rule rule = FindRule(analyticsRuleConfiguration, videoRuleToken, topic, ruleId);
            if (rule == null)
            {
                Logger.Default.LogDebug(
                            "Rule not found. VideoSourceConfigurationToken={0} VideoRuleConfigurationToken={1} Rule={2}",
                            videoSourceConfigurationToken, videoRuleToken, ruleId);
                yield break;
            }

            if (rule.ConfigDescription?.Messages == null)
            {
                Logger.Default.LogDebug(
                    "Rule.ConfigDescription{3}. VideoSourceConfigurationToken={0} VideoRuleConfigurationToken={1} Rule={2}",
                    videoSourceConfigurationToken, videoRuleToken, ruleId, (rule.ConfigDescription == null) ? "=null" : ".Messages=null");
                yield break;
            }

            // Example: "tns1:RuleEngine/MotionDetector/Motion" loses its prefix and, lowercased,
            // contains "motiondetector/motion"; a rule whose description name contains
            // "motiondetector" also counts, whatever the topic.
            bool isMotion = topic.RemoveNsPrefix().ToLowerInvariant().Contains("motiondetector/motion") ||
                            rule.ConfigDescription.Name.Name.ToLowerInvariant().Contains("motiondetector");

            // With no data to read, the message itself is treated as a trigger, and the tracker
            // key uses a null item name.
            if (dataItems == null || dataItems.Length == 0)
            {
                string name = null;
                Logger.Default.LogDebug(
                            "Triggered = {3}. VideoSourceConfigurationToken={0} VideoRuleConfigurationToken={1} Rule={2}",
                            videoSourceConfigurationToken, videoRuleToken, ruleId, true);
                SetMotionTracker(isMotion, motionEventTracker, message, videoSourceConfigurationToken, topic, name, true);
                yield return new VcaEvent(Rule.GetRuleId(rule.Config.Name, name), message.GetOperation())
                {
                    VideoSourceConfigurationToken = videoSourceConfigurationToken
                };
            }
            else
            {
                foreach (ItemListSimpleItem dataItem in dataItems)
                {
                    if (dataItem == null) continue;

                    string name = dataItem.Name;
                    string sValue = dataItem.Value;
                    // The description is taken from the first rule message that describes an item
                    // with this exact name.
                    ItemListDescriptionSimpleItemDescription itemDescription = rule.ConfigDescription.Messages
                        .Select(x => x.Data?.SimpleItemDescription?.FirstOrDefault(y => y.Name == name))
                        .FirstOrDefault(x => x != null);
                    if (itemDescription != null)
                    {
                        string typeName = itemDescription.Type?.Name;
                        XmlDataTypeConverter.XmlDataType type = XmlDataTypeConverter.Default.GetXmlDataType(typeName);
                        if (type == XmlDataTypeConverter.XmlDataType.Boolean)
                        {
                            object value = XmlDataTypeConverter.Default.Parse(sValue, type);
                            bool bValue = Convert.ToBoolean(value);
                            Logger.Default.LogDebug(
                                "Triggered = {3}. VideoSourceConfigurationToken={0} VideoRuleConfigurationToken={1} Rule={2}",
                                videoSourceConfigurationToken, videoRuleToken, ruleId, bValue);
                            SetMotionTracker(isMotion, motionEventTracker, message, videoSourceConfigurationToken, topic, name, bValue);
                            // A false value updates the tracker but produces no event, and the
                            // next item is examined.
                            if (bValue)
                            {
                                yield return new VcaEvent(Rule.GetRuleId(rule.Config.Name, name), message.GetOperation())
                                {
                                    VideoSourceConfigurationToken = videoSourceConfigurationToken
                                };

                                break;
                            }
                        }
                        else
                        {
                            Logger.Default.LogDebug(
                                "Unsupported xml data type {3}. VideoSourceConfigurationToken={0} VideoRuleConfigurationToken={1} Rule={2}",
                                videoSourceConfigurationToken, videoRuleToken, ruleId, typeName);
                            // A described item of non-boolean type ends processing of the whole
                            // message, so later items are not examined.
                            yield break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only motion-detector rules reach the tracker; other rules leave it unchanged.
        /// </summary>
        private static void SetMotionTracker(bool isMotion, MotionEventTracker tracker, Message message,
            string videoSourceToken,
            string topic, string name, bool triggered)
        {
            if (!isMotion) return;
            tracker.SetVcaMotion(videoSourceToken, topic, name, triggered);
        }

        #endregion

        #region Non-Public Methods

        /// <summary>
        /// Adds one event to the channel's DeviceEvents, creating the entry on first use. VCA names
        /// are appended, so duplicates remain. Input and relay states are keyed by token, so the
        /// last value in a batch wins. Motion replaces MotionInfo, so several motion events for one
        /// channel collapse into one. Each cast relies on the subclass constructors having set
        /// EventType.
        /// </summary>
        private void ProcessDeviceEvent(DeviceEvent deviceEvent, Dictionary<int, DeviceEvents> events, int channelIndex)
        {
            if (deviceEvent == null) throw new ArgumentNullException(nameof(deviceEvent));
            if (events == null) throw new ArgumentNullException(nameof(events));
            switch (deviceEvent.EventType)
            {
                case DeviceEventType.Vca:
                    var vcaEvent = (VcaEvent)deviceEvent;

                    var de = events.GetOrCreate(channelIndex, x => new DeviceEvents());
                    if (de.VcaEvents == null)
                    {
                        de.VcaEvents = new List<KeyValuePair<string, string>>();
                    }

                    de.VcaEvents.Add(new KeyValuePair<string, string>(vcaEvent.Name, null));
                    break;

                case DeviceEventType.DigitalInput:
                    var digitalInputEvent = (DigitalInputEvent)deviceEvent;
                    var diev = events.GetOrCreate(channelIndex, x => new DeviceEvents());
                    if (diev.DigitalInputStates == null)
                    {
                        diev.DigitalInputStates = new Dictionary<string, bool>();
                    }

                    diev.DigitalInputStates[digitalInputEvent.Token] = digitalInputEvent.Value;
                    break;

                case DeviceEventType.DigitalOutput:
                    var digitalOutputEvent = (DigitalOutputEvent)deviceEvent;
                    var doev = events.GetOrCreate(channelIndex, x => new DeviceEvents());
                    if (doev.DigitalOutputStates == null)
                    {
                        doev.DigitalOutputStates = new Dictionary<string, bool>();
                    }

                    doev.DigitalOutputStates[digitalOutputEvent.Token] = digitalOutputEvent.Value;
                    break;
                case DeviceEventType.Motion:

                    events.GetOrCreate(channelIndex, x => new DeviceEvents()).MotionInfo = new MotionInfo();

                    break;
            }
        }

        /// <summary>
        /// Groups a batch by channel index and raises DeviceEventProcessed once, when at least one
        /// channel entry was built. Each call owns its dictionary, so calls from the message path
        /// and the timer path share no state here.
        /// </summary>
        private void ProcessDeviceEvents(IList<DeviceEvent> events, Dictionary<string, int> channels)
        {
            if (events == null || events.Count == 0) return;

            var deviceEvents = new Dictionary<int, DeviceEvents>();

            foreach (DeviceEvent deviceEvent in events)
            {
                try
                {
                    if (deviceEvent != null)
                    {
                        Logger.Default.LogTrace("Event: " + deviceEvent.GetText());
                        int channelIndex;
                        // Token-less events, such as plain motion, go to channel -1.
                        if (deviceEvent.VideoSourceConfigurationToken == null)
                        {
                            channelIndex = -1;
                        }
                        else if (!channels.TryGetValue(deviceEvent.VideoSourceConfigurationToken, out channelIndex))
                        {
                            // Example: with channels {"vsc1": 0, "vsc2": 1}, an event for "vsc3"
                            // is dropped; with only {"vsc1": 0}, or with an empty map, it goes to
                            // channel -1.
                            if (channels.Count > 1)
                            {
                                Logger.Default.LogDebug(() =>
                                    $"Event {deviceEvent.GetText()} is ignored. VideoSourceConfiguration is not matched and device contains {channels.Count} channels.");
                                continue;
                            }
                            else
                            {
                                channelIndex = -1;
                            }
                        }

                        Logger.Default.LogDebug(() => $"Event: {deviceEvent.GetText()}, ChannelIndex: {channelIndex}");

                        ProcessDeviceEvent(deviceEvent, deviceEvents, channelIndex);
                    }
                }
                catch (Exception ex)
                {
                    // A failing event is logged and the rest of the batch continues.
                    Logger.Default.LogWarning(ex);
                }
            }

            if (deviceEvents.Any())
            {
                OnDeviceEventProcessed(new DeviceEventsArgs(deviceEvents));
                Logger.Default.LogDebug(() => $"OnDeviceEventProcessed {Serializer.Default.Serialize(deviceEvents)}");
            }
        }

        /// <summary>
        /// Called only from DoWork's retry path; handlers decide through ExitMonitor whether the
        /// loop ends.
        /// </summary>
        protected virtual void OnCommunicationError(CommunicationErrorEventArgs eventArgs)
        {
            CommunicationError?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Raised once from DoWork's finally block.
        /// </summary>
        protected virtual void OnExit(ExitEventArgs e)
        {
            Exit?.Invoke(this, e);
        }

        #endregion

        #region Private Methods

        #region Rule handling

        /// <summary>
        /// Returns the first rule found in a fixed order of lookups, or null. With a rule id, the
        /// order is: video rule token and id, id alone, video rule token and topic, topic alone,
        /// then the first of all rules matching the id. Without a rule id only the two topic
        /// lookups are tried, so a message carrying a token and a topic but no Rule item is matched
        /// by topic.
        /// </summary>
        internal static Rule FindRule(AnalyticsRuleConfiguration cfg, string videoRuleToken, string topic, string ruleId)
        {
            if (string.IsNullOrEmpty(ruleId))
            {
                return cfg.FindRuleByTopic(videoRuleToken, topic)
                           ?? cfg.FindRuleByTopic(topic);
            }

            return cfg.FindRule(videoRuleToken, ruleId)
                      ?? cfg.FindRule(ruleId)
                      ?? cfg.FindRuleByTopic(videoRuleToken, topic)
                      ?? cfg.FindRuleByTopic(topic)
                      ?? cfg.FindRules(ruleId).FirstOrDefault();
        }

        #endregion

        #endregion
    }
}
