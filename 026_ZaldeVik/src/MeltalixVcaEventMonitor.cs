/*
 * Keeps a web socket open to a VCA device, turns its messages into DeviceEvents, and serves the
 * device's VCA rule list. UpdateConfig stores connection settings under _lock and signals
 * _configUpdatedEvent. EventMonitorWorker takes a snapshot through GetDriverConfigDataCopy,
 * connects, and waits on that event, on cancellation and on the pending receive. ProcessResult
 * joins text frames into whole messages for ProcessMessageData, while ProcessEventList and
 * ProcessMetaData each build one DeviceEvents per message and send it to every channel in
 * _channels. Rule definitions and events both form IDs through GetVcaRuleId with a "Rising" or
 * "Falling" suffix.
 */
using System;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Text;
using System.Linq;
using CYNOTECManagedDevices;
using OnvifPluginHelpers;
using Newtonsoft.Json;
using System.Net;
using Newtonsoft.Json.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZaldeVik.Data;

namespace ZaldeVik
{
    public partial class MeltalixVcaEventMonitor : EventMonitorBase
    {
        /// <summary>
        /// Connection settings last stored by UpdateConfig. They are null until the first call, and
        /// while null the worker stops and GetVcaRuleDefinitions returns an empty list.
        /// </summary>
        protected DriverConfigData _driverConfigData;

        /// <summary>
        /// Holds the registry value "Trace", re-read on every UpdateConfig; any value above zero
        /// turns on the Trace-level logging in this class.
        /// </summary>
        protected int _trace;

        /// <summary>
        /// Holds the registry value "Process Metadata", re-read on every UpdateConfig; Start
        /// reports it as enabled when the value is above zero.
        /// </summary>
        protected int _processMetadata;

        /// <summary>
        /// Reads under _lock because UpdateConfig writes the field under the same lock while the
        /// worker and Start read it.
        /// </summary>
        protected int Trace
        {
            get
            {
                lock (_lock)
                {
                    return _trace;
                }
            }
        }

        protected int ProcessMetadata
        {
            get
            {
                lock (_lock)
                {
                    return _processMetadata;
                }
            }
        }

        /// <summary>
        /// The ID passed here is the one UpdateConfig uses as the registry key for the Trace and
        /// Process Metadata values.
        /// </summary>
        public MeltalixVcaEventMonitor(string id) : base(id)
        { }

        /// <summary>
        /// Get current VCA rule definitions from device
        /// </summary>
        /// <returns></returns>
        public List<VcaRuleDef> GetVcaRuleDefinitions()
        {
            // This list is returned even after a failure, so callers get the rules parsed before
            // the error, or an empty list.
            var vcaRuleDefs = new List<VcaRuleDef>();

            try
            {
                // Here it is assumed that the VCA rule definitions do not change between warm and cold restarts.
                // Otherwise they may be persisted in some way and reloaded here in case of the failure.
                // In case of the loading error the callback should be notified about the error.
                var driverConfigData = GetDriverConfigDataCopy(false);
                // The scheme follows Secure, so the rule download uses the same TLS choice as the
                // web socket opened in Connect.
                var httpSchema = driverConfigData.Secure ? "https" : "http";
                var deviceVcaRuleConfigDownloadUri = $"{httpSchema}://{driverConfigData.Host}:{driverConfigData.WebPort}/VCA/Config/RE";
                // Any failure in the download or in parsing the JSON falls to the catch below,
                // which logs a warning and keeps what was collected so far.
                var encodedData = Download(deviceVcaRuleConfigDownloadUri, driverConfigData.Username, driverConfigData.Password, GetCancellationToken(), 4000);
                var vcaRuleConfig = JsonConvert.DeserializeObject<JObject>(Encoding.UTF8.GetString(encodedData));
                // Top-level properties are rule types, each holding an object of rules keyed by
                // ID. For example, {"Intrusion":{"3":{"name":"Door","type":"Zone1"}}} yields IDs
                // built from "Zone1:Rising" and "Zone1:Falling", titled Plugin: "Door" Started and
                // Plugin: "Door" Stopped.
                foreach (JProperty vcaRuleTypeProp in vcaRuleConfig.Properties())
                {
                    // Motion detection rules are skipped, so they get no rule definitions.
                    if ("MotionDetection" == vcaRuleTypeProp.Name)
                        continue;

                    // FromObject throws when the value is not a JSON object, which ends the whole
                    // scan through the outer catch.
                    var vcaRuleType = JObject.FromObject(vcaRuleTypeProp.Value);
                    if (vcaRuleType != null)
                    {
                        foreach (JProperty vcaRule in vcaRuleType.Properties())
                        {
                            // A null value here is logged as a warning and the scan goes on with
                            // the next rule.
                            var vcaRuleConfigData = vcaRule.Value.ToObject<DeviceVcaRuleConfigData>();
                            if (vcaRuleConfigData != null)
                            {
                                Callback?.Debug(null, "VCA Rule \"{0}\" has been added, event name \"{1}\", ID \"{2}\"", vcaRuleConfigData.RuleName, vcaRuleConfigData.EventName, vcaRule.Name);
                                // Each rule yields two definitions, one per edge. The ID comes
                                // from the config's "type" field and the title from its "name"
                                // field.
                                vcaRuleDefs.Add(new VcaRuleDef { Id = GetFullVcaRuleId(GetVcaRuleId(vcaRuleConfigData.EventName, "Rising")), Title = $"Plugin: \"{vcaRuleConfigData.RuleName}\" Started" });
                                vcaRuleDefs.Add(new VcaRuleDef { Id = GetFullVcaRuleId(GetVcaRuleId(vcaRuleConfigData.EventName, "Falling")), Title = $"Plugin: \"{vcaRuleConfigData.RuleName}\" Stopped" });
                            }
                            else
                                Callback?.Warning(null, "Unable to parse VCA Rule \"{0}\"", vcaRule.Name);

                        }
                    }
                    else
                        Callback?.Warning(null, "Unable to parse VCA Rules \"{0}\"", vcaRuleTypeProp.Name);
                }
            }
            catch (Exception ex)
            {
                Callback?.Warning(ex, "Unable to download VCA Rules");
            }

            return vcaRuleDefs;
        }

        /// <summary>
        /// Update variable driver configuration data
        /// </summary>
        /// <param name="networkConfig"></param>
        /// <param name="advancedConfig"></param>
        /// <returns>true - if data is changed otherwise false</returns>
        public bool UpdateConfig(string deviceTitle, NetworkConfig networkConfig, string advancedConfig)
        {
            // A null networkConfig leaves every field at its default, and that default set still
            // replaces the stored settings when AreEqual reports a difference.
            var driverConfigData = new DriverConfigData();

            if (networkConfig != null)
            {
                driverConfigData.Host = networkConfig.Host;
                driverConfigData.WebPort = networkConfig.Port;
                driverConfigData.Secure = networkConfig.SecureConnection;
                driverConfigData.Username = networkConfig.User;
                driverConfigData.Password = networkConfig.Password;
            }

            bool updated = false;
            lock (_lock)
            {
                // The replacement and the signal happen together under _lock, so
                // GetDriverConfigDataCopy never sees new settings with a stale signal state.
                if (!driverConfigData.AreEqual(_driverConfigData))
                {
                    _driverConfigData = driverConfigData;
                    // Wakes the worker's WaitAny at index 0 so that it reconnects with the new
                    // settings.
                    _configUpdatedEvent?.Set();

                    updated = true;
                }

                // The registry flags are re-read on every call, even when the connection settings
                // did not change; 0 is passed as the default value.
                _trace = RegistryHelper.ReadValue(_id, "Trace", 0);
                _processMetadata = RegistryHelper.ReadValue(_id, "Process Metadata", 0);
            }

            return updated;
        }

        public override bool Start(int channelId, IOnvifPluginCallBack callback)
        {
            var result = base.Start(channelId, callback);
            if (result)
            {
                // Logged only after base.Start succeeds, using the flags read by the most recent
                // UpdateConfig.
                callback?.Debug(null, "Tracing is {0}", 0 < Trace ? "ENABLED" : "DISABLED");
                callback?.Debug(null, "Processing of metadata is {0}", 0 < ProcessMetadata ? "ENABLED" : "DISABLED");
            }

            return result;
        }

        /// <summary>
        /// Event monitor worker
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <param name="callback"></param>
        protected override bool EventMonitorWorker(CancellationToken cancellationToken, IOnvifPluginCallBack callback)
        {
            // Stays null if the loop stops for lack of settings, which makes the method return
            // false.
            DriverConfigData monitorConfigData = null;
            // A ClientWebSocket can connect only once, so a new instance replaces it after each
            // close or abort. The finally block disposes whichever instance is current.
            ClientWebSocket clientWebSocket = new ClientWebSocket();
            try
            {
                var waitHandles = new WaitHandle[] // Before connection is opened
                {
                    _configUpdatedEvent,
                    cancellationToken.WaitHandle
                };

                // Slot 2 receives the wait handle of the pending ReceiveAsync once a connection
                // exists.
                var waitHandlesEx = new WaitHandle[] // After connection is opened
                {
                    _configUpdatedEvent,
                    cancellationToken.WaitHandle,
                    null // socket.Receive
                };

                // One 4096-byte buffer serves every receive. ProcessResult copies each chunk out
                // before the next ReceiveAsync overwrites it.
                ArraySegment<byte> buffer = new ArraySegment<byte>(new byte[4096]);
                // Carries text across partial frames until a frame with EndOfMessage completes the
                // message.
                var messageBuilder = new StringBuilder();
                Task<WebSocketReceiveResult> receiveTask = null;

                bool disconnect = false;
                while (!disconnect)
                {
                    // Reached on the first pass and after any close or abort; every state other
                    // than Open triggers a fresh connection.
                    if (clientWebSocket.State != WebSocketState.Open)
                    {
                        // Passing true clears the update signal, so only updates made after this
                        // snapshot wake the wait at index 0.
                        monitorConfigData = GetDriverConfigDataCopy(true);

                        // Load and process device parameters (if not yet loaded)
                        if (monitorConfigData == null)
                        {
                            if (0 < Trace) callback?.Trace(null, "Configuration data is not ready");

                            // Leaves the loop with monitorConfigData null, so the method returns
                            // false.
                            break;
                        }

                        // Create a web socket and connect
                        if (clientWebSocket.State != WebSocketState.None)
                        {
                            // Only a never-used socket in state None is connected as is.
                            clientWebSocket.Dispose();
                            clientWebSocket = new ClientWebSocket();
                        }

                        // Blocks until connected. A failed connect throws out of this method, and
                        // the finally block disposes the socket.
                        Connect(clientWebSocket, monitorConfigData, cancellationToken);

                        receiveTask = clientWebSocket.ReceiveAsync(buffer, cancellationToken);
                        // A null task could never signal, so it is treated as a hard error rather
                        // than waited on.
                        if (receiveTask == null)
                            throw new InvalidOperationException("Async task is null");

                        waitHandlesEx[2] = ((IAsyncResult)receiveTask).AsyncWaitHandle;
                    }

                    // Before the first connection receiveTask is null, so only the update and
                    // cancel handles are waited on. WaitAny returns the lowest signaled index, so
                    // a config update or cancellation wins over a ready receive. After 10 000 ms
                    // without a signal, the loop simply re-checks the socket state.
                    var waitIndex = WaitHandle.WaitAny(receiveTask != null ? waitHandlesEx : waitHandles, 10 * 1000);
                    if (0 == waitIndex)
                    {
                        // Notified about configuration has been updated
                        if (clientWebSocket.State == WebSocketState.Open)
                        {
                            // Aborting makes the state non-Open, so the next pass reconnects with
                            // the new settings. When the socket was not open, the next pass
                            // connects anyway.
                            callback?.Debug(null, "Configuration has been updated, connection will be re-opened");

                            // Connection is opened, we must close it and to continue to connect
                            clientWebSocket.Abort();
                        }
                        else
                            callback?.Debug(null, "Configuration has been updated");
                    }
                    else if (1 == waitIndex)
                    {
                        // Monitoring task is canceled
                        break;
                    }
                    else if (2 == waitIndex)
                    {
                        // At list one socket is ready for read
                        for (int i = 0; i < 100; i++) // process no more that 100 messages at once and then wait again to process other events
                        {
                            // The first call handles the receive that woke WaitAny; later
                            // iterations handle receives that completed at once. Only a Close
                            // frame makes ProcessResult return false.
                            if (!ProcessResult(receiveTask, buffer, messageBuilder, callback))
                            {
                                // To terminate connection
                                disconnect = true;
                                break;
                            }

                            // A new receive starts right after each processed one, so one receive
                            // stays outstanding and slot 2 always tracks it.
                            receiveTask = clientWebSocket.ReceiveAsync(buffer, cancellationToken);
                            if (receiveTask == null)
                                throw new InvalidOperationException("Async task is null");

                            waitHandlesEx[2] = ((IAsyncResult)receiveTask).AsyncWaitHandle;
                            if (!receiveTask.IsCompleted)
                                break;  // no more messages now
                        }
                    }
                    else if (0x102 == waitIndex)
                    {
                        // Wait timeout
                    }
                    else if (callback != null)
                        callback.Warning(null, "Un-handled wait result {0}", waitIndex);
                }

                // Terminate web socket connection
                if (clientWebSocket.State == WebSocketState.Open)
                    clientWebSocket.Abort();
            }
            finally
            {
                clientWebSocket.Dispose();
            }

            // True means the last connection attempt had settings; cancellation and Close frames
            // also end here with true.
            return monitorConfigData != null;
        }

        /// <summary>
        /// Connect to device
        /// </summary>
        /// <param name="socket"></param>
        /// <param name="driverConfigData"></param>
        /// <param name="cancellationToken"></param>
        protected void Connect(ClientWebSocket socket, DriverConfigData driverConfigData, CancellationToken cancellationToken)
        {
            if (socket == null)
                throw new ArgumentNullException("socket");

            if (driverConfigData == null)
                throw new ArgumentNullException("driverConfigData");

            // Requests the "tracker-protocol" subprotocol and sends the configured credentials
            // with the handshake.
            socket.Options.AddSubProtocol("tracker-protocol");
            socket.Options.Credentials = new NetworkCredential(driverConfigData.Username, driverConfigData.Password);

            // The query asks for meta, event and heartbeat data; the scheme is wss when Secure is
            // set.
            var uri = new Uri($"{(driverConfigData.Secure ? "wss" : "ws")}://{driverConfigData.Host}:{driverConfigData.WebPort}/ws/vca?data=meta,event,heartbeat");
            // Wait blocks the worker thread, and a failed connect surfaces as an
            // AggregateException.
            socket.ConnectAsync(uri, cancellationToken).Wait();
        }

        /// <summary>
        /// Process received messages
        /// </summary>
        /// <param name="resultTask"></param>
        /// <param name="buffer"></param>
        /// <param name="messageBuilder"></param>
        /// <param name="callback"></param>
        protected bool ProcessResult(Task<WebSocketReceiveResult> resultTask, ArraySegment<byte> buffer, StringBuilder messageBuilder, IOnvifPluginCallBack callback)
        {
            // A null task is ignored and counts as success.
            if (resultTask != null)
            {
                if (!resultTask.IsCompleted)
                    throw new InvalidOperationException("Task is not completed");

                // Result rethrows a failed or canceled receive, which propagates out of the
                // worker.
                var result = resultTask.Result;
                if (result != null)
                {
                    // Returning false is the only way this method asks the worker to disconnect.
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        return false; // WS termination has been detected
                    }

                    if (result.MessageType == WebSocketMessageType.Text)
                    {
                        // Only the first Count bytes of the shared buffer belong to this frame.
                        var b = buffer.Take(result.Count).ToArray();
                        var s = Encoding.UTF8.GetString(b, 0, result.Count);
                        messageBuilder.Append(s);
                    }
                    else if (result.MessageType == WebSocketMessageType.Binary)
                    {
                        // Binary frames add nothing, but an EndOfMessage on one still parses any
                        // text already collected.
                        if (0 < Trace) callback?.Trace(null, "Binary messages are not supported");
                    }

                    if (result.EndOfMessage)
                    {
                        // For example, a 6000-byte message arrives as a 4096-byte chunk without
                        // EndOfMessage and then a 1904-byte chunk with it; only the second call
                        // parses the joined text.
                        if (0 < messageBuilder.Length)
                        {
                            var message = messageBuilder.ToString();
                            try
                            {
                                // A parse error or an exception from ProcessMessageData is logged
                                // together with the raw text, and the connection stays open.
                                var wsMessage = JsonConvert.DeserializeObject<WebSocketMessageData>(message);
                                if (!ProcessMessageData(wsMessage, callback))
                                {
                                    if (0 < Trace) callback?.Trace(null, "Received message was not processed:\n{0}", message);
                                }
                            }
                            catch (Exception ex)
                            {
                                callback?.Warning(ex, "Unable to process received message:\n{0}", message);
                            }
                        }

                        // The builder is cleared at every message end, even after a failed parse,
                        // so one bad message does not spill into the next.
                        messageBuilder.Clear();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Process VCA events
        /// </summary>
        /// <param name="eventDataList"></param>
        /// <returns></returns>
        protected bool ProcessEventList(List<EventData> eventDataList, IOnvifPluginCallBack callback)
        {
            // A null or empty list returns false without calling back.
            if (eventDataList != null
                && 0 < eventDataList.Count)
            {
                // Created only when the first Rising or Falling alarm appears, so a batch without
                // one sends nothing and returns false.
                DeviceEvents deviceEvents = null;
                foreach (var eventData in eventDataList)
                {
                    if (eventData.BehaviorAlarmInfo != null
                        && 0 < eventData.BehaviorAlarmInfo.Count)
                    {
                        foreach (var eventAlarmInfo in eventData.BehaviorAlarmInfo)
                        {
                            bool processed = false;
                            // Only Rising and Falling edges map to rule IDs; every other edge is
                            // logged as IGNORED.
                            if (eventAlarmInfo.IsStarted() || eventAlarmInfo.IsStopped())
                            {
                                var additionalInfo = GetVcaEventAdditionalInfo(eventAlarmInfo);

                                if (deviceEvents == null)
                                {
                                    deviceEvents = new DeviceEvents
                                    {
                                        DetectedObjects = new List<DetectionRect>(),
                                        VcaEvents = new List<KeyValuePair<string, string>>()
                                    };
                                }

                                // The key uses the alarm's Name field and its edge. For example,
                                // rule "Door" rising gives GetFullVcaRuleId("Door:Rising"). The
                                // value is the object text from GetVcaEventAdditionalInfo and may
                                // be null.
                                deviceEvents.VcaEvents.Add(new KeyValuePair<string, string>(GetFullVcaRuleId(GetVcaRuleId(eventAlarmInfo.RuleName, eventAlarmInfo.EdgeEvent)), additionalInfo));
                                processed = true;
                            }

                            callback?.Debug(null, "Event \"{0}\", type \"{1}\", status \"{2}\", time \"{3}\", origin time \"{4}\", {5}", eventAlarmInfo.RuleName, eventAlarmInfo.RuleType, eventAlarmInfo.EdgeEvent, eventAlarmInfo.Time, eventAlarmInfo.OriginUtcTime, processed ? "PROCESSED" : "IGNORED");
                        }
                    }
                }

                if (deviceEvents != null)
                {
                    // Channels are copied under _lock and the callbacks run on the copy outside
                    // it, so ProcessEvents is never called while _lock is held.
                    int[] channels = null;
                    lock (_lock)
                    {
                        if (0 < _channels.Count)
                        {
                            channels = new int[_channels.Count];
                            _channels.CopyTo(channels);
                        }
                    }

                    if (channels != null)
                    {
                        foreach (var channel in channels)
                        {
                            // The same DeviceEvents instance goes to each channel in turn.
                            callback.ProcessEvents(channel, deviceEvents);
                        }
                    }
                }

                return deviceEvents != null;
            }

            return false;
        }

        /// <summary>
        /// Process metadata (bounding boxes, VCA object types, etc.)
        /// </summary>
        /// <param name="metaData"></param>
        /// <returns></returns>
        protected bool ProcessMetaData(MetaData metaData, IOnvifPluginCallBack callback)
        {
            // Objects?.Count is null for a null list, and 0 < null is false, so such messages are
            // skipped.
            if (metaData != null
                && 0 < metaData.Objects?.Count)
            {
                DeviceEvents deviceEvents = null;

                foreach (MetaObjectData objecData in metaData.Objects)
                {
                    if (objecData != null)
                    {
                        // GetDetectedObject returns a rectangle for every non-null object, so each
                        // one is forwarded. That includes objects without a box, which get display
                        // times of 0.
                        if (deviceEvents == null)
                        {
                            deviceEvents = new DeviceEvents
                            {
                                DetectedObjects = new List<DetectionRect>(),
                                VcaEvents = new List<KeyValuePair<string, string>>()
                            };
                        }

                        var detectedObject = GetDetectedObject(objecData);
                        if (detectedObject != null)
                        {
                            deviceEvents.DetectedObjects.Add(detectedObject);
                        }
                    }
                }

                if (deviceEvents != null)
                {
                    int[] channels = null;
                    lock (_lock)
                    {
                        if (0 < _channels.Count)
                        {
                            channels = new int[_channels.Count];
                            _channels.CopyTo(channels);
                        }
                    }

                    if (channels != null)
                    {
                        foreach (var channel in channels)
                        {
                            callback.ProcessEvents(channel, deviceEvents);
                        }
                    }
                }
            }

            // Returns true for every input, including null or empty metadata.
            return true;
        }
        #region Helpers
        /// <summary>
        /// Get VCA rule plugin-based ID
        /// </summary>
        /// <param name="ruleName"></param>
        /// <param name="ruleStatus">See EventAlarmInfoData.STATUS_STARTED and EventAlarmInfoData.STATUS_STOPPED</param>
        /// <returns></returns>
        protected string GetVcaRuleId(string ruleName, string ruleStatus)
        {
            // Joins the name and the edge with a colon, so ("Door", "Falling") gives
            // "Door:Falling". Rule definitions and events must produce the same string for an
            // event to match its rule.
            return $"{ruleName}:{ruleStatus}";
        }

        /// <summary>
        /// Get VCA rule plugin-based additional info
        /// </summary>
        /// <param name="alarmInfo"></param>
        /// <returns></returns>
        protected string GetVcaEventAdditionalInfo(EventAlarmInfoData alarmInfo)
        {
            if (alarmInfo != null)
            {
                if (alarmInfo.Objects != null
                    && 0 < alarmInfo.Objects.Count)
                {
                    // Each non-empty ID or type becomes its own line, prefixed by the matching
                    // VcaEventAdditionalInfoFields name and a colon. For example, one object with
                    // Id "7" and Type "Human" gives the ObjectId line ending in ":7", then the
                    // ClassName line ending in ":Human".
                    var builder = new StringBuilder();
                    foreach (var obj in alarmInfo.Objects)
                    {
                        if (!String.IsNullOrEmpty(obj.Id))
                            AddStringToBuilder(VcaEventAdditionalInfoFields.ObjectId + ":", obj.Id, builder, "\n");

                        if (!String.IsNullOrEmpty(obj.Type))
                            AddStringToBuilder(VcaEventAdditionalInfoFields.ClassName + ":", obj.Type, builder, "\n");
                    }

                    // A final newline is added only when something was written. Objects with no ID
                    // or type yield an empty string, while a missing or empty object list yields
                    // null.
                    if (0 < builder.Length)
                        builder.Append("\n");

                    return builder.ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// Converts metadata object into detected object
        /// </summary>
        /// <param name="objectData"></param>
        /// <returns></returns>
        protected DetectionRect GetDetectedObject(MetaObjectData objectData)
        {
            if (objectData == null)
                return null;

            DetectionRect detectedObject = new DetectionRect();

            var objectClassId = GetObjectClassId(objectData);
            // ClassId is the enum's numeric value as text, while ClassName keeps the device's raw
            // kind string.
            detectedObject.ClassId = ((int)objectClassId).ToString();
            detectedObject.ClassName = objectData.Type;

            detectedObject.Identifier = objectData.Id.ToString();

            // Objects with fewer than two points keep the default rectangle.
            if (objectData.IsPositionDefined())
            {
                var leftTop = objectData.GetLeftTop();
                var rightBottom = objectData.GetRightBottom();

                if (leftTop != null && rightBottom != null)
                {
                    // Coordinates are divided by 9999; for example, points spanning x 2000 to 5000
                    // give X of about 0.2 and Width of about 0.3.
                    detectedObject.X = leftTop.x / 9999.0;
                    detectedObject.Y = leftTop.y / 9999.0;
                    detectedObject.Width = (rightBottom.x - leftTop.x) / 9999.0;
                    detectedObject.Height = (rightBottom.y - leftTop.y) / 9999.0;

                    detectedObject.Normalize();
                }
            }

            // Rectangles that IsEmpty reports as empty get display times of 0; all others get 500
            // for both live and archive.
            if (!detectedObject.IsEmpty())
            {
                detectedObject.DisplayTimeArchive = 500;
                detectedObject.DisplayTimeLive = 500;
            }
            else
            {
                detectedObject.DisplayTimeArchive = 0;
                detectedObject.DisplayTimeLive = 0;
            }

            if (objectData.Likelihood.HasValue)
            {
                // The likelihood is divided by 100, so 87 gives 0.87 and 150 is capped at 1. Any
                // negative result becomes -1, the same value used when no likelihood is given.
                detectedObject.Weight = objectData.Likelihood.Value / 100.0;

                if (0 > detectedObject.Weight)
                {
                    detectedObject.Weight = -1;
                }

                if (detectedObject.Weight > 1)
                {
                    // Should be between 0 and 1
                    detectedObject.Weight = 1;
                }

            }
            else
            {
                // No weight provided by manufacturer
                detectedObject.Weight = -1;
            }

            // Only the person and vehicle classes get attribute text; every other class leaves
            // Attributes unset.
            if (ObjectClassType.vehicle == objectClassId)
            {
                detectedObject.Attributes = GetVehicleAttributes(objectData);
            }
            else if (ObjectClassType.person == objectClassId)
            {
                detectedObject.Attributes = GetPersonAttributes(objectData);
            }

            detectedObject.Delay = 0;

            return detectedObject;
        }

        /// <summary>
        /// Get copy of driver configuration data
        /// </summary>
        /// <param name="resetEvent"></param>
        /// <returns></returns>
        protected DriverConfigData GetDriverConfigDataCopy(bool resetEvent)
        {
            // Returns null until UpdateConfig has stored settings.
            DriverConfigData result = null;

            lock (_lock)
            {
                if (_driverConfigData != null)
                {
                    // A separate object is returned so callers can read every field without
                    // holding _lock while UpdateConfig swaps in new settings.
                    result = new DriverConfigData
                    {
                        Host = (string)_driverConfigData.Host?.Clone(),
                        WebPort = _driverConfigData.WebPort,
                        Secure = _driverConfigData.Secure,
                        Username = (string)_driverConfigData.Username?.Clone(),
                        Password = (string)_driverConfigData.Password?.Clone()
                    };
                }

                // The reset runs under the same lock as UpdateConfig's Set, so a change is never
                // cleared without also being in this copy.
                if (resetEvent)
                    _configUpdatedEvent?.Reset();
            }

            return result;
        }

        protected ObjectClassType GetObjectClassId(MetaObjectData objectData)
        {
            // Matching is exact and case-sensitive: "Human" maps to person, "Vehicle" to vehicle,
            // and anything else, including null, to undefined_1.
            var result = ObjectClassType.undefined_1;

            if (objectData != null
                && objectData.Type != null)
            {
                if (objectData.Type == "Human")
                {
                    result = ObjectClassType.person;
                }
                else if (objectData.Type == "Vehicle")
                {
                    result = ObjectClassType.vehicle;
                }
            }

            return result;
        }

        protected string GetVehicleAttributes(MetaObjectData objectData)
        {
            if (objectData != null
                && objectData.Attributes != null)
            {
                // Kind comes first, then the colors, comma-separated; for example, kind "Car" with
                // colors red and white gives "Car,red,white". The method returns null when nothing
                // was added.
                var builder = new StringBuilder();

                AddStringToBuilder(null, objectData.Attributes.Type, builder);

                if (objectData.Attributes.Color != null
                    && 0 < objectData.Attributes.Color.Count)
                {
                    foreach (var color in objectData.Attributes.Color)
                    {
                        AddStringToBuilder(null, color, builder);
                    }
                }

                if (0 < builder.Length)
                    return builder.ToString();
            }

            return null;
        }

        protected string GetPersonAttributes(MetaObjectData objectData)
        {
            if (objectData != null
                && objectData.Attributes != null)
            {
                // The order is age, gender, accessories, then prefixed upper and lower colors. For
                // example, age "Adult", gender "Male" and upper color "blue" give
                // "Adult,Male,upper:blue".
                var builder = new StringBuilder();

                AddStringToBuilder(null, objectData.Attributes.Age, builder);
                AddStringToBuilder(null, objectData.Attributes.Gender, builder);

                if (objectData.Attributes.Accessories != null
                    && 0 < objectData.Attributes.Accessories.Count)
                {
                    foreach (var accessory in objectData.Attributes.Accessories)
                    {
                        AddStringToBuilder(null, accessory, builder);
                    }
                }

                if (objectData.Attributes.UpperColor != null
                    && 0 < objectData.Attributes.UpperColor.Count)
                {
                    foreach (var color in objectData.Attributes.UpperColor)
                    {
                        AddStringToBuilder("upper:", color, builder);
                    }
                }

                if (objectData.Attributes.LowerColor != null
                    && 0 < objectData.Attributes.LowerColor.Count)
                {
                    foreach (var color in objectData.Attributes.LowerColor)
                    {
                        AddStringToBuilder("lower:", color, builder);
                    }
                }

                if (0 < builder.Length)
                    return builder.ToString();
            }

            return null;
        }

        protected bool AddStringToBuilder(string prefix, string value, StringBuilder builder, string delimiter = ",")
        {
            // Null or empty values are skipped, and the delimiter goes only between entries, so
            // the text never starts with one. The return value tells whether anything was
            // appended.
            if (String.IsNullOrEmpty(value)
                || builder == null)
            {
                return false;
            }

            if (0 < builder.Length
                && !String.IsNullOrEmpty(delimiter))
            {
                builder.Append(delimiter);
            }

            if (!String.IsNullOrEmpty(prefix))
            {
                builder.Append(prefix);
            }

            builder.Append(value);
            return true;
        }
        #endregion
    }
}
