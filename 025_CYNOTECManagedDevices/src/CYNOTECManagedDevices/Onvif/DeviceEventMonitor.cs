/*
 * Watches one ONVIF device's event service on a background thread and turns its notifications into
 * per-channel event summaries. DoWork checks the device capabilities, loads the analytics
 * configuration, maps each video source token to a channel index, and then runs the event broker
 * until it stops or fails, retrying after a growing delay. Each notification batch is parsed by
 * topic category into DeviceEvent objects, grouped by channel in ProcessDeviceEvents and raised as
 * DeviceEventProcessed. A DeviceEventRepeater, created fresh for each broker run, tracks which
 * motion sources are active and re-emits motion-started events on a timer until they report
 * inactive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CYNOTECManagedDevices.Common;
using CYNOTECManagedDevices.Onvif.Clients;
using CYNOTECManagedDevices.Serialization;
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif
{
	/// <summary>
	/// Runs as a ThreadServiceBase worker; every parse and process method below executes on the
	/// broker's notification callbacks or the repeater's timer thread, not on the caller's thread.
	/// </summary>
	internal class DeviceEventMonitor : ThreadServiceBase
	{
		#region nested types

		/// <summary>
		/// Classifies a topic by what it reports; ParseMessage picks its parser from this value.
		/// </summary>
		private enum EventCategory
		{
			Unknown = 0,
			Motion = 1,
			DigitalInput = 2,
			DigitalOutput = 3,
			Vca = 4
		}

		/// <summary>
		/// Classifies a topic by its first path segment; GetEventCategory refines it using the rest
		/// of the path.
		/// </summary>
		private enum TopicCategory
		{
			Unknown = 0,
			Device = 1,
			VideoSource = 2,
			VideoAnalytics = 3,
			AudioSource = 4,
			AudioAnalytics = 5
		}

		/// <summary>
		/// Tells ProcessDeviceEvent which concrete event class to cast to and which field of
		/// DeviceEvents to fill.
		/// </summary>
		private enum DeviceEventType
		{
			Vca,
			DigitalInput,
			DigitalOutput,
			Motion,
			CellMotion
		}

		/// <summary>
		/// Parsed event passed from the parsers to ProcessDeviceEvents; events with Processed set
		/// are skipped there and produce no output.
		/// </summary>
		private abstract class DeviceEvent
		{
			protected DeviceEvent(DeviceEventType eventType)
			{
				EventType = eventType;
			}

			public DeviceEventType EventType { get; }
			public bool Processed { get; set; }
			public string VideoSourceToken { get; set; }

			public virtual string GetText()
			{
				return $"Class={GetType()} EventType={EventType} VideoSourceToken={VideoSourceToken} Processed={Processed}";
			}
		}

		/// <summary>
		/// Analytics event whose Name is a rule or message id; ProcessDeviceEvent adds it to the
		/// channel's VcaEvents list.
		/// </summary>
		private class VcaEvent : DeviceEvent
		{
			public VcaEvent(string name) : base(DeviceEventType.Vca)
			{
				Name = name;
			}

			public string Name { get; }

			public override string GetText()
			{
				return $"{nameof(VcaEvent)} EventType={EventType} VideoSourceToken={VideoSourceToken} Name={Name} Processed={Processed}";
			}
		}

		/// <summary>
		/// State of one digital input; ProcessDeviceEvent stores Value under Token, so a later
		/// event for the same token in one batch overwrites the earlier one.
		/// </summary>
		private class DigitalInputEvent : DeviceEvent
		{
			public DigitalInputEvent(string token, bool value) : base(DeviceEventType.DigitalInput)
			{
				Token = token;
				Value = value;
			}

			public string Token { get; }

			public bool Value { get; }

			public override string GetText()
			{
				return
					$"{nameof(DigitalInputEvent)} EventType={EventType} VideoSourceToken={VideoSourceToken} Token={Token} Value={Value} Processed={Processed}";
			}
		}

		/// <summary>
		/// State of one relay output, stored by ProcessDeviceEvent under Token just as digital
		/// inputs are.
		/// </summary>
		private class DigitalOutputEvent : DeviceEvent
		{
			public DigitalOutputEvent(string token, bool value) : base(DeviceEventType.DigitalOutput)
			{
				Token = token;
				Value = value;
			}

			public string Token { get; }

			public bool Value { get; }

			public override string GetText()
			{
				return
					$"{nameof(DigitalOutputEvent)} EventType={EventType} VideoSourceToken={VideoSourceToken} Token={Token} Value={Value} Processed={Processed}";
			}
		}

		/// <summary>
		/// Base of the started and stopped motion events; both report DeviceEventType.Motion, so
		/// only the concrete class tells them apart in logs.
		/// </summary>
		private abstract class MotionEvent : DeviceEvent
		{
			/// <summary>
			/// Picks MotionStartedEvent for true and MotionStoppedEvent for false, with no video
			/// source, so ProcessDeviceEvent files it under channel -1.
			/// </summary>
			public static MotionEvent Create(bool value, bool processed)
			{
				return value ? (MotionEvent)new MotionStartedEvent { Processed = processed } : new MotionStoppedEvent { Processed = processed };
			}

			/// <summary>
			/// Same choice as above, but tagged with a video source token so the event lands on
			/// that source's channel.
			/// </summary>
			public static MotionEvent Create(string videoSourceConfigurationToken, bool value, bool processed)
			{
				return value ? (MotionEvent)new MotionStartedEvent
				{
					VideoSourceToken = videoSourceConfigurationToken,
					Processed = processed
				} : new MotionStoppedEvent { VideoSourceToken = videoSourceConfigurationToken, Processed = processed };
			}

			protected MotionEvent() : base(DeviceEventType.Motion)
			{
			}
		}

		private class CellMotionDetectedEvent : DeviceEvent
		{
			public MotionInfo MotionInfo { get; }

			public CellMotionDetectedEvent(MotionInfo motionInfo) : base(DeviceEventType.CellMotion)
			{
			}

			public override string GetText()
			{
				return $"{nameof(CellMotionDetectedEvent)} EventType={EventType} VideoSourceToken={VideoSourceToken} Processed={Processed}";
			}
		}

		private class MotionStartedEvent : MotionEvent
		{
			public override string GetText()
			{
				return $"{nameof(MotionStartedEvent)} EventType={EventType} VideoSourceToken={VideoSourceToken} Processed={Processed}";
			}
		}

		private class MotionStoppedEvent : MotionEvent
		{
			public override string GetText()
			{
				return $"{nameof(MotionStoppedEvent)} EventType={EventType} VideoSourceToken={VideoSourceToken} Processed={Processed}";
			}
		}

		/// <summary>
		/// Event payload keyed by channel index, with -1 for events whose video source is missing
		/// or not in the channel map.
		/// </summary>
		public class DeviceEventsArgs
		{
			public DeviceEventsArgs(Dictionary<int, DeviceEvents> deviceEvents)
			{
				DeviceEvents = deviceEvents;
			}

			public Dictionary<int, DeviceEvents> DeviceEvents { get; }
		}

		/// <summary>
		/// Periodically repeats motion events while motion is active.
		/// </summary>
		private class DeviceEventRepeater : IDisposable
		{
			/// <summary>
			/// Period between repeated motion-started emissions while any motion entry is held.
			/// </summary>
			private static readonly TimeSpan Interval = TimeSpan.FromMilliseconds(450);

			/// <summary>
			/// Per-source state kept while motion is active; SetMotion and SetVcaMotion refresh
			/// Updated on every active report.
			/// </summary>
			public class EventData
			{
				/// <summary>
				/// Entries are removed in Callback only when this is set and earlier than the
				/// current timestamp; a null Timeout never compares as less, so such entries stay
				/// until an inactive report or Reset.
				/// </summary>
				public TimeSpan? Timeout;
				public TimeSpan Updated;
			}

			/// <summary>
			/// Carries the batch of repeated events produced by one timer tick.
			/// </summary>
			public class DeviceEventArgs : EventArgs
			{
				public DeviceEventArgs(IList<DeviceEvent> deviceEvents)
				{
					DeviceEvents = deviceEvents;
				}

				public IList<DeviceEvent> DeviceEvents { get; }
			}

			private readonly object _syncLock = new object();
			private readonly Timer _timer;
			private bool _isDisposed;
			/// <summary>
			/// Whether the timer is currently armed; CheckTimer compares against it so Change is
			/// called only on transitions.
			/// </summary>
			private bool _isWorking;
			/// <summary>
			/// Latched to true by the first inactive report and by the first active report
			/// respectively; Reset leaves both flags unchanged.
			/// </summary>
			public bool MotionEnd;
			public bool MotionStart;
			/// <summary>
			/// Active plain motion sources keyed by topic and data item name; a non-empty map makes
			/// each tick emit one started event with no video source.
			/// </summary>
			public readonly Dictionary<(string topic, string name), EventData> MotionData = new Dictionary<(string topic, string name), EventData>();

			public bool VcaMotionEnd;

			/// <summary>
			/// Active analytics motion sources keyed by video source, topic and item name; each
			/// distinct video source yields one started event per tick.
			/// </summary>
			public readonly Dictionary<(string videoSource, string topic, string name), EventData>
				VcaMotionData = new Dictionary<(string videoSource, string topic, string name), EventData>();

			public bool VcaMotionStart;


			/// <summary>
			/// The timer is created without a due time, so it does not fire until CheckTimer arms
			/// it.
			/// </summary>
			public DeviceEventRepeater()
			{
				_timer = new Timer(Callback);
			}

			/// <summary>
			/// Later SetMotion and SetVcaMotion calls return early once this has run.
			/// </summary>
			public void Dispose()
			{
				if (_isDisposed)
					return;
				_isDisposed = true;
				_timer.Dispose();
			}

			/// <summary>
			/// Serializes the whole repeater under the lock so the logged snapshot is consistent
			/// with concurrent updates.
			/// </summary>
			public string Debug()
			{
				lock (_syncLock)
				{
					return Serializer.Default.Serialize(this);
				}
			}

			public event EventHandler<DeviceEventArgs> DeviceEventRepeat;

			/// <summary>
			/// Clears all active sources, which makes CheckTimer stop the timer; the monitor calls
			/// this when the event broker stops so no stale motion repeats.
			/// </summary>
			public void Reset()
			{
				lock (_syncLock)
				{
					MotionData.Clear();
					VcaMotionData.Clear();
					CheckTimer();
				}
			}

			/// <summary>
			/// Records an active or inactive report for one motion source and arms or stops the
			/// timer accordingly.
			/// </summary>
			public void SetMotion(string topic, string name, bool value)
			{
				Logger.Default.LogDebug($"name = {name} value={value}");
				if (_isDisposed)
					return;

				// The key includes the data item name, so two items under the same topic are
				// tracked separately and motion counts as active until both report false.
				var key = (topic, name);
				lock (_syncLock)
				{
					if (value)
					{
						MotionStart = true;
						if (!MotionData.TryGetValue(key, out var data))
						{
							data = new EventData();
							MotionData[key] = data;
						}

						var timestamp = Timestamp.GetTimestamp();
						data.Updated = timestamp;
					}
					else
					{
						// An inactive report removes the source at once; if it was the last one in
						// both maps, CheckTimer stops the timer.
						MotionData.Remove(key);
						if (!MotionEnd)
							MotionEnd = true;
					}

					// The lock taken inside CheckTimer is the same monitor already held here,
					// which C# locks allow to be re-entered.
					CheckTimer();
				}
			}

			/// <summary>
			/// Same bookkeeping as SetMotion, but keyed also by video source so repeats carry that
			/// source's token.
			/// </summary>
			public void SetVcaMotion(string videoSource, string topic, string name, bool value)
			{
				Logger.Default.LogDebug($"name = {name} value={value}");
				if (_isDisposed)
					return;

				var key = (videoSource, topic, name);
				lock (_syncLock)
				{
					if (value)
					{
						VcaMotionStart = true;
						if (!VcaMotionData.TryGetValue(key, out var data))
						{
							data = new EventData();
							VcaMotionData[key] = data;
						}

						var timestamp = Timestamp.GetTimestamp();
						data.Updated = timestamp;
					}
					else
					{
						VcaMotionData.Remove(key);
						if (!VcaMotionEnd)
							VcaMotionEnd = true;
					}

					CheckTimer();
				}
			}

			protected virtual void OnRepeated(DeviceEventArgs e)
			{
				DeviceEventRepeat?.Invoke(this, e);
			}

			/// <summary>
			/// Timer tick: drops timed-out entries, builds the repeat events under the lock, then
			/// raises them after releasing it so handlers never run while the lock is held.
			/// </summary>
			private void Callback(object state)
			{
				var timeStamp = Timestamp.GetTimestamp();
				var events = new List<DeviceEvent>();
				lock (_syncLock)
				{
					foreach (var pair in MotionData.Where(x => x.Value.Timeout < timeStamp).ToList())
					{
						MotionData.Remove(pair.Key);
					}

					foreach (var pair in VcaMotionData.Where(x => x.Value.Timeout < timeStamp).ToList())
					{
						VcaMotionData.Remove(pair.Key);
					}

					// Each emitted event is started, unprocessed and tagged with its video source.
					// For example, keys (vs1, t, a), (vs1, t, b) and (vs2, t, a) give two events,
					// one for vs1 and one for vs2.
					foreach (var videoSource in VcaMotionData.Select(x => x.Key.videoSource).Distinct())
					{
						events.Add(MotionEvent.Create(videoSource, true, false));
					}

					if (MotionData.Count != 0)
					{
						// A source-less event is added only when no VCA event already carries a
						// null token; if a VCA key had a null video source, that event already
						// covers channel -1. An empty list passes this check, so plain motion
						// alone still emits one event.
						if (events.All(x => x.VideoSourceToken != null))
						{
							events.Add(MotionEvent.Create(true, false));
						}
					}


					CheckTimer();
				}

				if (events.Any())
				{
					OnRepeated(new DeviceEventArgs(events));
				}
			}

			/// <summary>
			/// Arms the timer when the first source becomes active and disarms it when both maps
			/// become empty; any other call leaves the timer alone.
			/// </summary>
			private void CheckTimer()
			{
				lock (_syncLock)
				{
					Logger.Default.LogDebug(Debug);
					var isWorking = MotionData.Any() || VcaMotionData.Any();
					if (isWorking == _isWorking)
						return;

					if (isWorking)
					{
						// The due time equals the period, so the first repeat comes 450 ms after
						// motion starts rather than immediately.
						_timer.Change(Interval, Interval);
						_isWorking = true;
						return;
					}

					_timer.Change(Timeout.Infinite, Timeout.Infinite);
					_isWorking = false;
				}
			}
		}

		#endregion

		#region properties

		/// <summary>
		/// Device whose client, context and cancellation token drive every request made by this
		/// monitor.
		/// </summary>
		private readonly Device _device;


		/// <summary>
		/// Signalled by Start(bool) to cut short a recovery wait in DoWork, so a restart request
		/// retries at once.
		/// </summary>
		private readonly AutoResetEvent _forceEvent = new AutoResetEvent(false);
		/// <summary>
		/// Counts thread name requests; it appears in the thread name to tell successive runs
		/// apart.
		/// </summary>
		private int _startCount;

		#endregion

		#region events

		/// <summary>
		/// Raised once per notification batch or repeat tick that produced at least one unprocessed
		/// event.
		/// </summary>
		public event EventHandler<DeviceEventsArgs> DeviceEventProcessed;

		/// <summary>
		/// Raised with the raw notification before any parsing, whether or not it yields events.
		/// </summary>
		public event EventHandler<NotificationMessageEventArgs> MessageReceived;

		#endregion

		#region constructors

		/// <summary>
		/// Throws ArgumentNullException when no device is given.
		/// </summary>
		public DeviceEventMonitor(Device device) : base(false)
		{
			_device = device ?? throw new ArgumentNullException(nameof(device));
		}

		#endregion

		#region methods

		/// <summary>
		/// Returns true if the base service started. Otherwise the service is taken to be running
		/// already, and the force event is set so a pending retry wait ends early.
		/// </summary>
		public bool Start(bool force)
		{
			if (Start()) return true;

			try
			{
				// Set can throw once the event has been disposed (ObjectDisposedException); that
				// case is swallowed and false is returned.
				_forceEvent.Set();
			}
			catch
			{
				// ignored
			}

			return false;
		}

		/// <summary>
		/// The force event is disposed only on the explicit dispose path, before the base class
		/// runs its own cleanup.
		/// </summary>
		protected override void OnDispose(bool disposing)
		{
			if (disposing)
				_forceEvent.Dispose();

			base.OnDispose(disposing);
		}

		/// <summary>
		/// Retry loop: each pass sets up one subscription and blocks in Monitor until the broker
		/// stops. A normal return loops again at once, because the wait only applies after a
		/// failure.
		/// </summary>
		protected override void DoWork(CancellationToken cancellationToken)
		{
			using var scope = Logger.Default.BeginScope(new Dictionary<string, object>()
			{
				{ "DeviceId" , _device.DeviceId },
				{ "Host" , _device.NetworkConfig.GetHostLogString() },
			});
			var waitRecoveryTime = 0;
			while (!cancellationToken.IsCancellationRequested && !_device.CancellationToken.IsCancellationRequested)
			{
				try
				{
					var context = _device.GetContext(cancellationToken);
					var capabilities = _device.Client.GetDeviceCapabilities(context);
					// Missing event capabilities or an empty XAddr end the thread for good, while
					// missing pull point support is only logged.
					if (capabilities.Events == null)
					{
						Logger.Default.LogInformation("Device does not provide Events. Exit monitoring.");
						return;
					}

					if (string.IsNullOrEmpty(capabilities.Events?.XAddr))
					{
						Logger.Default.LogInformation("Device does not provide Events.XAddr. Exit monitoring.");
						return;
					}

					if (capabilities.Events?.WSPullPointSupport != true)
					{
						Logger.Default.LogInformation("Device does not support pull point subscription.");
					}

					// A null analytics configuration is allowed; ParseMessage then skips VCA and
					// event property parsing.
					AnalyticsConfiguration analyticConfiguration = _device.Client.GetAnalyticsConfiguration(context);
					if (analyticConfiguration == null)
					{
						Logger.Default.LogInformation("Analytics configuration is not found. VCA events will not be processed.");
					}

					var eventBroker = _device.Client.GetEventMonitor(context);
					var channels = CreateChannelMap(context);
					// A successful setup clears the backoff, so the next failure waits 5 s again.
					waitRecoveryTime = 0;

					// A new repeater per run guarantees no motion state or timer survives from a
					// previous subscription; it is disposed when Monitor returns or throws.
					using var deviceEventRepeater = new DeviceEventRepeater();
					Monitor(deviceEventRepeater, channels, analyticConfiguration, eventBroker, cancellationToken);
				}
				catch (OperationCanceledException exception)
				{
					Logger.Default.LogDebug(exception);
					return;
				}
				catch (OutOfMemoryException)
				{
					throw;
				}
				catch (Exception exception)
				{
					Logger.Default.LogWarning(exception);
					// A fault the device reports as not supported would recur on every retry, so
					// the thread exits instead of backing off.
					if (exception is OnvifFaultException onvifFaultException &&
					    MessageFaultHelper.IsNotSupported(onvifFaultException.Code))
					{
						Logger.Default.LogWarning("Device does not support required method. Exit monitoring.");
						return;
					}

					// The delay grows by 5 s per consecutive failure and caps at 20 s: 5000,
					// 10000, 15000, 20000, 20000.
					waitRecoveryTime = Math.Min(waitRecoveryTime + 5000, 20000);
				}

				if (waitRecoveryTime > 0)
				{
					Logger.Default.LogTrace($"Waiting {waitRecoveryTime}ms");
					try
					{
						// Wakes on cancellation, on the force event or after the delay; if a
						// handle has already been disposed, the thread exits.
						WaitHandle.WaitAny(new[] { cancellationToken.WaitHandle, _forceEvent }, waitRecoveryTime);
					}
					catch
					{
						return;
					}
				}
			}
		}

		/// <summary>
		/// Connects the repeater and the broker for one run, blocks in eventMonitor.Run, and
		/// detaches the handlers afterwards.
		/// </summary>
		private void Monitor(DeviceEventRepeater deviceEventRepeater, Dictionary<string, int> channels,
			AnalyticsConfiguration analyticConfiguration, EventMonitor eventMonitor, CancellationToken cancellationToken)
		{
			void DeviceEventRepeater_DeviceEventRepeat(object sender, DeviceEventRepeater.DeviceEventArgs args)
			{
				ProcessDeviceEvents(args.DeviceEvents, channels);
			}

			void OnMessageReceived(object sender, NotificationMessageEventArgs args)
			{
				OnNotificationMessageReceived(args, analyticConfiguration, channels, deviceEventRepeater);
			}

			// When the broker stops, the repeater is cleared so it stops emitting motion for a
			// subscription that no longer exists.
			void EventMonitor_Stopped(object sender, EventArgs args)
			{
				deviceEventRepeater.Reset();
			}

			deviceEventRepeater.DeviceEventRepeat += DeviceEventRepeater_DeviceEventRepeat;

			eventMonitor.MessageReceived += OnMessageReceived;
			eventMonitor.Stopped += EventMonitor_Stopped;
			try
			{
				eventMonitor.Run(cancellationToken);
			}
			finally
			{
				// The handlers are removed in finally so the broker and repeater of a failed run
				// hold no reference to this monitor.
				eventMonitor.Stopped -= EventMonitor_Stopped;
				eventMonitor.MessageReceived -= OnMessageReceived;
				deviceEventRepeater.DeviceEventRepeat -= DeviceEventRepeater_DeviceEventRepeat;

			}
		}

		/// <summary>
		/// Channel indexes follow the order in which the device returns its video source
		/// configurations.
		/// </summary>
		private Dictionary<string, int> CreateChannelMap(Context context)
		{
			var index = 0;
			var result = new Dictionary<string, int>();
			foreach (var videoSourceConfiguration in _device.Client.GetVideoSourceConfigurations(context))
			{
				// TryAdd keeps the first index for a repeated token, but index still advances:
				// tokens A, B, A, C give A=0, B=1, C=3.
				result.TryAdd(videoSourceConfiguration.token, index++);
			}

			return result;
		}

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

		protected override string GetThreadName()
		{
			// Interlocked keeps the count correct if the name is requested from different threads;
			// each call yields a higher number.
			var startCount = Interlocked.Increment(ref _startCount);
			return $"EventMonitorThread [DeviceId={_device.DeviceId}, Start={startCount}]";
		}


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
		/// Maps a topic to an event category from its root segment and the rest of the path after
		/// the namespace prefix is removed. For example, VideoSource/MotionAlarm gives Motion and
		/// Device/Trigger/Relay gives DigitalOutput.
		/// </summary>
		private static EventCategory GetEventCategory(string topic)
		{
			topic = XmlUtils.RemoveNsPrefix(topic);
			var components = topic.Split('/');
			var topicCategory = GetTopicCategory(topic);
			if (topicCategory == TopicCategory.Unknown)
				return EventCategory.Unknown;

			// The description is every segment after the root, so Device/Trigger/DigitalInput
			// becomes Trigger/DigitalInput; all comparisons below are exact and case-sensitive.
			var topicDescription = string.Join("/", components.Skip(1));

			switch (topicCategory)
			{
				// Any topic under an analytics root counts as VCA whatever follows the root.
				case TopicCategory.VideoAnalytics:
				case TopicCategory.AudioAnalytics:
					return EventCategory.Vca;

				case TopicCategory.VideoSource:
					if (topicDescription == "MotionDetection" || topicDescription == "MotionAlarm")
					{
						return EventCategory.Motion;
					}

					if (topicDescription == "FaceDetection" || topicDescription == "TamperingDetection")
					{
						return EventCategory.Vca;
					}

					break;

				case TopicCategory.Device:
					if (topicDescription == "Trigger/DigitalInput")
					{
						return EventCategory.DigitalInput;
					}

					if (topicDescription == "Trigger/Relay")
					{
						return EventCategory.DigitalOutput;
					}

					if (topicDescription == "VirtualInput")
					{
						return EventCategory.DigitalInput;
					}

					break;

				case TopicCategory.AudioSource:
					if (topicDescription == "AudioDetection")
					{
						return EventCategory.Vca;
					}

					break;
			}

			return EventCategory.Unknown;
		}

		/// <summary>
		/// Only the first path segment matters; RuleEngine is grouped with VideoAnalytics, and
		/// VirtualInput with Device.
		/// </summary>
		private static TopicCategory GetTopicCategory(string topic)
		{
			topic = XmlUtils.RemoveNsPrefix(topic);
			var components = topic.Split('/');
			if (components.Length < 1)
				return TopicCategory.Unknown;

			var topicRootName = components[0];

			switch (topicRootName)
			{
				case "VideoSource":
					return TopicCategory.VideoSource;

				case "VideoAnalytics":
				case "RuleEngine":
					return TopicCategory.VideoAnalytics;

				case "Device":
				case "VirtualInput":
					return TopicCategory.Device;

				case "AudioSource":
					return TopicCategory.AudioSource;

				case "AudioAnalytics":
					return TopicCategory.AudioAnalytics;
			}

			return TopicCategory.Unknown;
		}

		/// <summary>
		/// Handles one broker notification batch: raises MessageReceived, parses every holder, and
		/// passes all resulting events to one ProcessDeviceEvents call, so a batch raises at most
		/// one DeviceEventProcessed.
		/// </summary>
		private void OnNotificationMessageReceived(NotificationMessageEventArgs ea, AnalyticsConfiguration analyticConfiguration,
			Dictionary<string, int> channels, DeviceEventRepeater deviceEventRepeater)
		{
			OnMessageReceived(ea);
			var resultList = new List<DeviceEvent>();
			foreach (var messageHolder in ea.NotificationMessages)
			{
				try
				{
					if (messageHolder == null)
						continue;

					Logger.Default.LogInformation(() => "Message received \r\n" + XmlUtils.FormatXml(messageHolder.Message?.OuterXml));
					// ParseMessage is a lazy iterator, so ToList runs the parsing here inside the
					// try; a failing holder is logged and the rest of the batch still goes
					// through.
					var parsedMessages = ParseMessage(messageHolder, analyticConfiguration, deviceEventRepeater)?.ToList();
					if (parsedMessages == null || parsedMessages.Count == 0)
					{
						Logger.Default.LogInformation("Message not parsed.");
						continue;
					}


					foreach (var parsedMessage in parsedMessages)
					{
						if (parsedMessage == null)
							continue;

						Logger.Default.LogInformation("Message parsed as '{0}'", parsedMessage.GetText());

						resultList.Add(parsedMessage);
					}
				}
				catch (Exception exception)
				{
					Logger.Default.LogWarning(exception);
				}
			}

			ProcessDeviceEvents(resultList, channels);
		}

		/// <summary>
		/// Needs an InputToken source item with a value and a LogicalState data item, matched by
		/// case-insensitive name; any of them missing gives null.
		/// </summary>
		private DeviceEvent ParseDigitalInputMessage(Message message)
		{
			var inputTokenSource = message.Source?.SimpleItem?.FirstOrDefault(x => string.Equals(x.Name, "InputToken", StringComparison.OrdinalIgnoreCase));
			var logicalStateData = message.Data?.SimpleItem?.FirstOrDefault(x => string.Equals(x.Name, "LogicalState", StringComparison.OrdinalIgnoreCase));
			if (inputTokenSource == null)
			{
				Logger.Default.LogDebug("InputToken source not found");
				return null;
			}

			if (inputTokenSource.Value == null)
			{
				Logger.Default.LogDebug("ReferenceToken is null");
				return null;
			}

			if (logicalStateData == null)
			{
				Logger.Default.LogDebug("LogicalState data not found");
				return null;
			}

			// A LogicalState that ParseAsBool cannot read is treated as false, so the input is
			// reported as inactive rather than dropped.
			var state = XmlUtils.ParseAsBool(logicalStateData.Value) ?? false;
			Logger.Default.LogInformation("Set InputToken={0}, Value={1}", inputTokenSource.Value, state);
			return new DigitalInputEvent(inputTokenSource.Value, state);
		}

		/// <summary>
		/// Builds a relay event from RelayToken and LogicalState; a missing source or data list, a
		/// missing relay token or a missing state gives null.
		/// </summary>
		private DeviceEvent ParseDigitalOutputMessage(Message message)
		{
			if (message == null)
				throw new ArgumentNullException(nameof(message));

			if (message.Source?.SimpleItem == null)
			{
				Logger.Default.LogDebug("No sorces");
				return null;
			}

			if (message.Data?.SimpleItem == null)
			{
				Logger.Default.LogDebug("No data");
				return null;
			}

			var relayTokenSource = message.Source.SimpleItem.FirstOrDefault(x =>
				string.Equals(x.Name, "RelayToken", StringComparison.OrdinalIgnoreCase));
			if (relayTokenSource != null)
			{
				var relayLogicalStateData = message.Data.SimpleItem.FirstOrDefault(x =>
					string.Equals(x.Name, "LogicalState", StringComparison.OrdinalIgnoreCase));
				if (relayLogicalStateData != null)
				{
					// Accepts active or inactive in any case, or an integer where non-zero means
					// on. For example, 5 gives true, 0 gives false, and open gives no event, only
					// a log line.
					var state = string.Equals(relayLogicalStateData.Value, "active", StringComparison.OrdinalIgnoreCase)
						? true
						: string.Equals(relayLogicalStateData.Value, "inactive", StringComparison.OrdinalIgnoreCase)
							? false
							: int.TryParse(relayLogicalStateData.Value, out var intValue)
								? intValue != 0
								: (bool?)null;

					if (state.HasValue)
					{
						Logger.Default.LogInformation("Set RelayToken={0}, RelayLogicalState={1}, Value={2}", relayTokenSource.Value,
							relayLogicalStateData.Value, state);
						return new DigitalOutputEvent(relayTokenSource.Value, state.Value);
					}

					Logger.Default.LogInformation("Failed to parse RelayToken={0}, RelayLogicalState={1}", relayTokenSource.Value,
						relayLogicalStateData.Value);
				}
			}
			else
			{
				Logger.Default.LogDebug("Ignored, relay token is empty");
			}

			return null;
		}

		/// <summary>
		/// Yields one VcaEvent for any topic that the analytics event properties describe as a
		/// supported message, for any topic category, tagged with the message's
		/// VideoSourceConfigurationToken.
		/// </summary>
		private IEnumerable<DeviceEvent> ParseEventMessage(
			string topic, Message message, AnalyticsConfiguration analyticsConfiguration)
		{
			if (topic == null)
				throw new ArgumentNullException(nameof(topic));
			if (message == null)
				throw new ArgumentNullException(nameof(message));
			if (analyticsConfiguration == null)
				throw new ArgumentNullException(nameof(analyticsConfiguration));


			var eventPropertiesConfiguration = analyticsConfiguration.EventPropertiesConfiguration;
			var sourceItems = message.Source?.SimpleItem;
			var dataItems = message.Data?.SimpleItem;
			var token = sourceItems?.FirstOrDefault(x =>
				string.Equals(x.Name, "VideoSourceConfigurationToken", StringComparison.OrdinalIgnoreCase))?.Value;
			var configurationToken = sourceItems?.FirstOrDefault(x =>
				string.Equals(x.Name, "VideoAnalyticsConfigurationToken", StringComparison.OrdinalIgnoreCase))?.Value;

			Logger.Default.LogInformation("VideoSourceConfigurationToken=" + token + " VideoAnalyticsConfigurationToken=" + configurationToken);
			var cleanTopic = XmlUtils.RemoveNsPrefix(topic);
			var foundMessage = eventPropertiesConfiguration.FindMessageByCleanTopic(cleanTopic);
			if (foundMessage == null)
			{
				Logger.Default.LogInformation("Message not found. Topic=" + topic + " VideoSourceConfigurationToken=" + token + " VideoAnalyticsConfigurationToken=" + configurationToken);
				yield break;
			}

			if (!foundMessage.IsSupported)
			{
				Logger.Default.LogInformation("Message not supported. Topic=" + topic + " VideoSourceConfigurationToken=" + token +
				                              " VideoAnalyticsConfigurationToken=" + configurationToken);
				yield break;
			}

			// Any data item that parses as false marks the event inactive and nothing is yielded;
			// items that ParseAsBool cannot read do not block it.
			if (dataItems != null && dataItems.Any(x => XmlUtils.ParseAsBool(x.Value) == false))
			{
				Logger.Default.LogInformation("Event is not active. Topic=" + topic + " VideoSourceConfigurationToken=" + token);
				yield break;
			}

			var evt = new VcaEvent(foundMessage.Id) { VideoSourceToken = token };
			yield return evt;
		}

		/// <summary>
		/// Iterator that turns one notification into zero or more events. Its argument checks run
		/// only when it is enumerated, so a null holder throws inside the caller's try.
		/// </summary>
		private IEnumerable<DeviceEvent> ParseMessage(NotificationMessageHolderType messageHolder,
			AnalyticsConfiguration analyticsConfiguration, DeviceEventRepeater deviceEventRepeater)
		{
			if (messageHolder == null)
				throw new ArgumentNullException(nameof(messageHolder));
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

			// Only the text of the first topic element is used.
			var topic = messageHolder.Topic.Any.FirstOrDefault()?.InnerText;
			if (topic == null)
			{
				Logger.Default.LogTrace("No topic specified");
				yield break;
			}

			// The message body is read against the ONVIF schema namespace before any parser
			// inspects its Source and Data items.
			var message = XmlUtils.Deserialize<Message>(messageHolder.Message, "http://www.onvif.org/ver10/schema");
			var category = GetEventCategory(topic);
			Logger.Default.LogDebug($"topic = {topic}, category= {category}");
			switch (category)
			{
				case EventCategory.Vca:
					if (analyticsConfiguration != null)
					{
						foreach (var parsedMessage in ParseVcaMessage(topic, message, analyticsConfiguration, deviceEventRepeater)
							         .Where(parsedMessage => parsedMessage != null))
						{
							yield return parsedMessage;
						}
					}

					break;

				case EventCategory.DigitalInput:
					{
						var parsedMessage = ParseDigitalInputMessage(message);
						if (parsedMessage != null)
						{
							yield return parsedMessage;
						}
					}

					break;

				case EventCategory.Motion:
					{
						var parsedMessage = ParseMotionMessage(topic, message, deviceEventRepeater);
						if (parsedMessage != null)
						{
							yield return parsedMessage;
						}
					}

					break;

				case EventCategory.DigitalOutput:
					{
						var parsedMessage = ParseDigitalOutputMessage(message);
						if (parsedMessage != null)
						{
							yield return parsedMessage;
						}
					}

					break;

				case EventCategory.Unknown:
					break;
			}

			// Runs after the category parsers for every category, including Unknown, so one
			// notification can yield both a typed event and a VcaEvent from the event properties.
			if (analyticsConfiguration != null)
			{
				foreach (var parsedMessage in ParseEventMessage(topic, message, analyticsConfiguration)
					         .Where(parsedMessage => parsedMessage != null))
				{
					yield return parsedMessage;
				}
			}
		}

		/// <summary>
		/// Reads the first data item named State, motion or MotionActive, updates the repeater, and
		/// returns null when no such item exists or its value is not a boolean.
		/// </summary>
		private DeviceEvent ParseMotionMessage(string topic, Message message, DeviceEventRepeater deviceEventRepeater)
		{
			var state = message.Data?.SimpleItem.FirstOrDefault(x =>
				string.Equals(x.Name, "State", StringComparison.OrdinalIgnoreCase) ||
				string.Equals(x.Name, "motion", StringComparison.OrdinalIgnoreCase) ||
				string.Equals(x.Name, "MotionActive", StringComparison.OrdinalIgnoreCase));
			if (state == null)
				return null;

			var value = XmlUtils.ParseAsBool(state.Value);
			if (!value.HasValue)
				return null;

			deviceEventRepeater.SetMotion(topic, state.Name, value.Value);
			// Started events are left unprocessed so they are reported, while stopped events are
			// marked processed and skipped. Motion therefore reaches consumers only as started
			// events, first from here and then from the repeater every 450 ms.
			return MotionEvent.Create(value.Value, !value.Value);
		}

		/// <summary>
		/// Resolves the analytics rule behind a VCA notification and yields events for each data
		/// item that the rule describes.
		/// </summary>
		private IEnumerable<DeviceEvent> ParseVcaMessage(
			string topic, Message message, AnalyticsConfiguration analyticsConfiguration, DeviceEventRepeater deviceEventRepeater)
		{
			if (topic == null)
				throw new ArgumentNullException(nameof(topic));
			if (message == null)
				throw new ArgumentNullException(nameof(message));
			if (analyticsConfiguration == null)
				throw new ArgumentNullException(nameof(analyticsConfiguration));
			if (deviceEventRepeater == null)
				throw new ArgumentNullException(nameof(deviceEventRepeater));

			var analyticsRuleConfiguration = analyticsConfiguration.AnalyticsRuleConfiguration;
			var sourceItems = message.Source?.SimpleItem;
			var dataItems = message.Data?.SimpleItem;
			// A source item named Rule wins over one named RuleName.
			var ruleName = (sourceItems?.FirstOrDefault(x => string.Equals(x.Name, "Rule", StringComparison.OrdinalIgnoreCase)) ??
			                sourceItems?.FirstOrDefault(x => string.Equals(x.Name, "RuleName", StringComparison.OrdinalIgnoreCase)))?.Value;
			var videoSourceToken = sourceItems?.FirstOrDefault(x =>
				string.Equals(x.Name, "VideoSourceConfigurationToken", StringComparison.OrdinalIgnoreCase))?.Value;
			var configurationToken = sourceItems?.FirstOrDefault(x =>
				string.Equals(x.Name, "VideoRuleConfigurationToken", StringComparison.OrdinalIgnoreCase))?.Value;

			Logger.Default.LogInformation("VideoSourceConfigurationToken={0} VideoRuleConfigurationToken={1} Rule={2}", videoSourceToken,
				configurationToken, ruleName);
			VaRule rule;
			if (string.IsNullOrEmpty(ruleName))
			{
				// Without a rule name, the topic is looked up scoped to the rule configuration
				// token first and then across all rules.
				rule = analyticsRuleConfiguration.FindRuleByTopic(configurationToken, topic) ?? analyticsRuleConfiguration.FindRuleByTopic(topic);
			}
			else
			{
				// With a name, lookups go from narrowest to widest: name within the configuration
				// token, name alone, topic within the token, topic alone, then the first rule of
				// any configuration with that name.
				rule = analyticsRuleConfiguration.FindRule(configurationToken, ruleName) ?? analyticsRuleConfiguration.FindRule(ruleName) ??
				       analyticsRuleConfiguration.FindRuleByTopic(configurationToken, topic) ?? analyticsRuleConfiguration.FindRuleByTopic(topic) ??
				       analyticsRuleConfiguration.FindRules(ruleName).FirstOrDefault();
			}

			if (rule == null)
			{
				Logger.Default.LogInformation("Rule not found. VideoSourceConfigurationToken={0} VideoRuleConfigurationToken={1} Rule={2}",
					videoSourceToken, configurationToken, ruleName);
				yield break;
			}

			if (rule.ConfigDescription == null)
			{
				Logger.Default.LogInformation("Rule.ConfigDescription=null. VideoSourceConfigurationToken={0} VideoRuleConfigurationToken={1} Rule={2}",
					videoSourceToken, configurationToken, ruleName);
				yield break;
			}

			if (rule.ConfigDescription.Messages == null)
			{
				Logger.Default.LogInformation("Rule.ConfigDescription.Messages=null. VideoSourceConfigurationToken={0} VideoRuleConfigurationToken={1} Rule={2}",
					videoSourceToken, configurationToken, ruleName);
				yield break;
			}

			if (dataItems == null)
				yield break;


			var cleanTopic = XmlUtils.RemoveNsPrefix(topic);
			foreach (var item in dataItems)
			{
				var name = item.Name;
				var value = item.Value;

				// Only the first rule message that has item descriptions is searched; an item
				// whose name that message does not describe is skipped.
				var description = rule.ConfigDescription.Messages.Select(x => x.Data)
					.FirstOrDefault(x => x?.SimpleItemDescription != null)
					?.SimpleItemDescription.FirstOrDefault(x => x.Name == name);
				if (description == null)
					continue;

				var valueTypeName = description.Type?.Name;
				var xmlType = XmlDataTypeConverter.Default.GetXmlDataType(valueTypeName);
				if (xmlType == XmlDataTypeConverter.XmlDataType.Unknown)
				{
					Logger.Default.LogInformation("Unsupported xml data type {3}. VideoSourceConfigurationToken={0} VideoRuleConfigurationToken={1} Rule={2}",
						videoSourceToken, configurationToken, ruleName, valueTypeName);
					continue;
				}

				// The typed value is converted to a boolean, so for example a numeric type counts
				// as triggered when non-zero.
				var triggered = Convert.ToBoolean(XmlDataTypeConverter.Default.Parse(value, xmlType));
				Logger.Default.LogDebug("Triggered = {3}. VideoSourceConfigurationToken={0} VideoRuleConfigurationToken={1} Rule={2}", videoSourceToken,
					configurationToken, ruleName, triggered);

				// Motion detector rules also feed the repeater and emit a motion event, started
				// and reported when triggered, stopped and marked processed otherwise.
				if (cleanTopic.ToLowerInvariant().Contains("motiondetector/motion") ||
				    rule.ConfigDescription.Name.Name.ToLowerInvariant().Contains("motiondetector"))
				{
					deviceEventRepeater.SetVcaMotion(videoSourceToken, topic, name, triggered);
					yield return MotionEvent.Create(videoSourceToken, triggered, !triggered);
				}

				// Only triggered items produce a VcaEvent, so a triggered motion detector item
				// yields both a motion and a VCA event.
				if (!triggered) continue;

				// The event name combines the rule's configured name with the data item name.
				var vcaEvent = new VcaEvent(VaRule.GetRuleId(rule.Config.Name, name)) { VideoSourceToken = videoSourceToken };
				yield return vcaEvent;
			}
		}

		/// <summary>
		/// Adds one event to the per-channel result, creating that channel's DeviceEvents on first
		/// use.
		/// </summary>
		private void ProcessDeviceEvent(DeviceEvent deviceEvent, Dictionary<int, DeviceEvents> events, Dictionary<string, int> channels)
		{
			if (deviceEvent == null)
				throw new ArgumentNullException(nameof(deviceEvent));
			if (events == null)
				throw new ArgumentNullException(nameof(events));
			if (channels == null)
				throw new ArgumentNullException(nameof(channels));


			// Processed events leave the result untouched.
			if (deviceEvent.Processed)
				return;
			// A missing token or one not found in the channel map files the event under -1.
			var channelIndex = deviceEvent.VideoSourceToken != null && channels.TryGetValue(deviceEvent.VideoSourceToken, out var videoSourceIndex)
				? videoSourceIndex
				: -1;

			switch (deviceEvent.EventType)
			{
				case DeviceEventType.Vca:
					{
						var vcaEvent = (VcaEvent)deviceEvent;
						var vcaEvents = events.GetOrCreate(channelIndex, channel => new DeviceEvents());
						vcaEvents.VcaEvents ??= new List<KeyValuePair<string, string>>();
						vcaEvents.VcaEvents.Add(new KeyValuePair<string, string>(vcaEvent.Name, null));
					}
					break;

				case DeviceEventType.DigitalInput:
					{
						var digitalInputEvent = (DigitalInputEvent)deviceEvent;
						var inputEvents = events.GetOrCreate(channelIndex, channel => new DeviceEvents());
						inputEvents.DigitalInputStates ??= new Dictionary<string, bool>();
						inputEvents.DigitalInputStates[digitalInputEvent.Token] = digitalInputEvent.Value;
					}
					break;

				case DeviceEventType.DigitalOutput:
					{
						var digitalOutputEvent = (DigitalOutputEvent)deviceEvent;
						var outputEvents = events.GetOrCreate(channelIndex, channel => new DeviceEvents());
						outputEvents.DigitalOutputStates ??= new Dictionary<string, bool>();
						outputEvents.DigitalOutputStates[digitalOutputEvent.Token] = digitalOutputEvent.Value;
					}
					break;

				case DeviceEventType.Motion:
					{
						var motionEvent = events.GetOrCreate(channelIndex, channel => new DeviceEvents());
						// Plain motion carries no details, so an empty MotionInfo only marks that
						// motion is present on the channel.
						motionEvent.MotionInfo = new MotionInfo();
					}
					break;

				case DeviceEventType.CellMotion:
					{
						var cellMotionEvent = (CellMotionDetectedEvent)deviceEvent;
						var motionEvent = events.GetOrCreate(channelIndex, channel => new DeviceEvents());
						motionEvent.MotionInfo = cellMotionEvent.MotionInfo;
					}
					break;
			}
		}

		/// <summary>
		/// Groups a batch of events by channel and raises DeviceEventProcessed once; it serves both
		/// parsed notifications and repeater ticks.
		/// </summary>
		private void ProcessDeviceEvents(IList<DeviceEvent> events, Dictionary<string, int> channels)
		{
			if (events == null || events.Count == 0)
				return;

			// A fresh map per call means each raised payload holds only this batch's events.
			var deviceEvents = new Dictionary<int, DeviceEvents>();
			foreach (var deviceEvent in events)
			{
				try
				{
					if (deviceEvent == null)
						continue;

					Logger.Default.LogInformation("Process event {0}", deviceEvent.GetText());
					if (deviceEvent.Processed)
						continue;
					ProcessDeviceEvent(deviceEvent, deviceEvents, channels);
				}
				catch (Exception exception)
				{
					Logger.Default.LogWarning(exception);
				}
			}

			// A batch with no reportable events, for example only motion-stopped events, raises
			// nothing.
			if (deviceEvents.Any())
			{
				OnDeviceEventProcessed(new DeviceEventsArgs(deviceEvents));
				Logger.Default.LogDebug(() => "OnDeviceEventProcessed " + Serializer.Default.Serialize(deviceEvents));
			}
		}

		#endregion
	}
}
