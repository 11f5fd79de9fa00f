/*
 * Receives licence plate recognition events from a device over a TCP connection and turns them
 * into VCA rule events for the subscribed channels. The worker loop copies the current
 * configuration and asks the subclass to enable the device's TCP server. It then opens a client
 * and waits for data, a configuration change or cancellation. Incoming bytes go into a bounded
 * buffer, are scanned for events framed by start and end markers, are deserialized from JSON and
 * become detection rectangles. UpdateConfig and the worker share _configData and the
 * configuration-updated event under _lock. A missing start marker sets FixEventFormat, which makes
 * the worker reconnect and run the TCP server setup again.
 */
using Newtonsoft.Json;
using OnvifPluginHelpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using CYNOTECManagedDevices;
using CYNOTECManagedDevices.Serialization;

namespace MelteTix
{
    /// <summary>
    /// Subclasses supply the device-specific EnableTcpServer and TriggerTestEvent and the Type
    /// name. This class holds the connection loop, framing, parsing and event conversion, which do
    /// not depend on the device.
    /// </summary>
    public abstract class EventMonitorGeneric : EventMonitorBase
    {
        #region Fields

        /// <summary>
        /// Byte sequence that opens each event in the stream. SearchPattern looks for it, and
        /// GetTcpServerNotificationTemplate writes it in front of the JSON body.
        /// </summary>
        protected static readonly byte[] LprEventStart = new byte[] { 0x4A, 0x53, 0x4F, 0x4E, 0x23 };
        /// <summary>
        /// Byte sequence that closes each event. The JSON text of an event is exactly the bytes
        /// between the start and end markers.
        /// </summary>
        protected static readonly byte[] LprEventEnd = new byte[] { 0x23, 0x4E, 0x4F, 0x53, 0x4A };
        protected static readonly byte[] DebugFixEventFormatPattern = new byte[] { 0x21, 0x46, 0x69, 0x78, 0x45, 0x76, 0x65, 0x6E, 0x74, 0x46, 0x6F, 0x72, 0x6D, 0x61, 0x74, 0x21 };
        protected static readonly string LprTestEventPrefix = "LprTestEvent:";
        /// <summary>
        /// Upper bound, 32 KiB, on accumulated unprocessed bytes. AddDataToBuffer drops old data
        /// before a write would exceed it.
        /// </summary>
        protected static readonly long MaxBufferCapacity = 32 * 1024;
        /// <summary>
        /// Fallback port passed to ConfigData.GetTcpServerPort when neither the device nor the user
        /// configuration supplies one.
        /// </summary>
        protected static readonly int DefaultTcpServerPort = 3000;

        /// <summary>
        /// Base rule identifiers. They are always passed through GetFullVcaRuleId before being
        /// published, both in the rule definitions and in emitted events.
        /// </summary>
        protected static readonly string LicensePlateDetectedRuleId = "LicensePlateDetected";
        protected static readonly string WhiteListedLicensePlateDetectedRuleId = "WhiteListedLicensePlateDetected";
        protected static readonly string BlackListedLicensePlateDetectedRuleId = "BlackListedLicensePlateDetected";

        /// <summary>
        /// Latest configuration, replaced as a whole by UpdateConfig. It is only read through
        /// GetConfigDataCopy, so the worker uses a snapshot that later updates do not change.
        /// </summary>
        protected ConfigData _configData;
        /// <summary>
        /// Device clock minus server clock, computed when a test event arrives. It is accessed
        /// through the locked property.
        /// </summary>
        protected TimeSpan _deviceServerTimeDiff;
        /// <summary>
        /// Set when the stream holds data without a start marker. It tells the worker to close and
        /// re-establish the connection so the TCP server configuration is applied again.
        /// </summary>
        protected bool _fixEventFormat;

        #endregion

        #region Properties

        public abstract string Type { get; }

        /// <summary>
        /// Locked accessors let the worker and the parsing code read and write the value
        /// consistently with other state guarded by _lock.
        /// </summary>
        protected TimeSpan DeviceServerTimeDiff
        {
            get { lock (_lock) { return _deviceServerTimeDiff; } }
            set { lock (_lock) { _deviceServerTimeDiff = value; } }
        }
        /// <summary>
        /// Set to true by ProcessBuffer and cleared by CheckTcpServer before the server is
        /// reconfigured. A request raised after the clear therefore survives to the next loop pass.
        /// </summary>
        protected bool FixEventFormat
        {
            get { lock (_lock) { return _fixEventFormat; } }
            set { lock (_lock) { _fixEventFormat = value; } }
        }

        #endregion

        #region Constructor

        public EventMonitorGeneric(string id) : base(id) { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets list of supported VCA rules with titles
        /// </summary>
        public List<VcaRuleDef> GetVcaRuleDefinitions()
        {
            // The three definitions match the three rule ids that ProcessLprEventData can emit,
            // one per list status.
            List<VcaRuleDef> defs = new List<VcaRuleDef>();
            defs.Add(new VcaRuleDef()
            {
                Id = GetFullVcaRuleId(LicensePlateDetectedRuleId),
                Title = "License Plate detected"
            });
            defs.Add(new VcaRuleDef()
            {
                Id = GetFullVcaRuleId(WhiteListedLicensePlateDetectedRuleId),
                Title = "LPR: White-listed License Plate detected"
            });
            defs.Add(new VcaRuleDef()
            {
                Id = GetFullVcaRuleId(BlackListedLicensePlateDetectedRuleId),
                Title = "LPR: Black-listed License Plate detected"
            });
            return defs;
        }

        /// <summary>
        /// Updates LPR server configuration
        /// </summary>
        public bool UpdateConfig(string deviceTitle, NetworkConfig networkConfig, string advancedConfig, int? defaultTcpServerPort)
        {
            // Builds a complete new configuration instead of editing the shared one. This lets the
            // comparison below detect any change and lets the swap happen atomically under the
            // lock.
            ConfigData configData = new ConfigData();
            if (networkConfig != null)
            {
                configData.Host = networkConfig.Host;
                configData.WebPort = networkConfig.Port;
                configData.Secure = networkConfig.SecureConnection;
                configData.Username = networkConfig.User;
                configData.Password = networkConfig.Password;
            }
            if (!string.IsNullOrEmpty(advancedConfig))
            {
                // The MelteTix element of the advanced configuration supplies an optional user
                // port and the device-timestamp flag. If the element is absent, both stay null.
                configData.UserTcpServerPort = ConfigSerializer.Default.GetElement<MelteTixData>(
                    advancedConfig, DeviceModelFeature.DeviceMelteTix)?.Port;
                configData.UseDeviceTimestamp = ConfigSerializer.Default.GetElement<MelteTixData>(
                    advancedConfig, DeviceModelFeature.DeviceMelteTix)?.UseDeviceTimestamp;
            }
            configData.DefaultTcpServerPort = defaultTcpServerPort;
            bool result = false;
            lock (_lock)
            {
                // Only a real change replaces the configuration and signals the worker, so calling
                // this repeatedly with the same settings does not cause reconnects. The return
                // value reports whether a change was applied.
                if (!configData.AreEqual(_configData))
                {
                    _configData = configData;
                    // Signalling wakes WaitAny in EventMonitorWorker with index 1, which closes
                    // the client and reopens it with the new settings.
                    _configUpdatedEvent?.Set();
                    result = true;
                }
            }
            return result;
        }

        #endregion

        #region Protected And Private Methods

        /// <summary>
        /// Runs one connection session until cancellation or until no configuration is available.
        /// Each pass of the loop first reopens the client if needed and then handles at most one
        /// wait result. It returns false only when it stops because the configuration was null at
        /// the last reopen attempt.
        /// </summary>
        protected override bool EventMonitorWorker(CancellationToken cancellationToken, IOnvifPluginCallBack callback)
        {
            ConfigData configData = null;
            using (MemoryStream buffer = new MemoryStream())
            using (VaxAlprClient client = new VaxAlprClient(4096, callback))
            {
                DateTime? lastConnectTime = null;
                AutoResetEvent readNeeded = new AutoResetEvent(false);
                // Handle order matters. WaitAny returns the lowest signalled index, so pending
                // data is handled before a configuration update, and both are handled before
                // cancellation.
                WaitHandle[] waitHandles = new WaitHandle[] { readNeeded, _configUpdatedEvent, cancellationToken.WaitHandle };
                while (true)
                {
                    // A format fix is done by closing the client; the reopen branch below then
                    // calls CheckTcpServer. Closing is allowed at most once per 30 seconds after a
                    // connect. For example, a request 12 s after connecting is postponed and
                    // retried on later passes until 30 s have passed.
                    if (client.Opened && FixEventFormat)
                    {
                        if (!lastConnectTime.HasValue || (30000 <= (DateTime.UtcNow - lastConnectTime.Value).TotalMilliseconds))
                        {
                            callback?.Info("Closing VaxALPR client to fix event format");
                            client.Close(); // client will be re-opened automatically in a couple of lines below
                        }
                        else
                        {
                            callback?.Warning("Postpone fixing of event format");
                        }
                    }
                    if (!client.Opened)
                    {
                        // Passing true resets the configuration-updated event under the lock. The
                        // update that caused this reopen does not trigger another one, but an
                        // update arriving after the copy still does.
                        configData = GetConfigDataCopy(true);
                        if (configData == null)
                        {
                            callback?.Trace("Configuration data is not ready");
                            break;
                        }
                        TcpServerData tcpServerData = new TcpServerData();
                        // The result is ignored. The client is opened even if configuring the TCP
                        // server failed, and tcpServerData.Port then stays whatever TcpServerData
                        // was created with.
                        CheckTcpServer(configData, cancellationToken, 10000, tcpServerData, callback);
                        lastConnectTime = DateTime.UtcNow;
                        // Partial data from the previous connection cannot be joined with the new
                        // stream, so the buffer is emptied before opening.
                        buffer.SetLength(0);
                        client.Open(configData.Host, configData.GetTcpServerPort(tcpServerData.Port, DefaultTcpServerPort), cancellationToken, 30000);
                        // Starts an asynchronous read that signals readNeeded when data is ready;
                        // the result is collected with TakeData.
                        client.Read(readNeeded);
                    }
                    int waitResult = WaitHandle.WaitAny(waitHandles, 10000);
                    if (0 == waitResult)
                    { // data available for reading
                        // A false result means the peer sent an empty block. The connection is
                        // closed, and the next pass reopens it.
                        if (ProcessData(client.TakeData(), buffer, DateTime.UtcNow, configData, callback))
                        {
                            // Each read is armed again only after the previous data was processed,
                            // so only one read is outstanding at a time.
                            client.Read(readNeeded);
                        }
                        else
                        {
                            callback?.Debug("No more data available for reading, connection will be closed");
                            client.Close();
                        }
                    }
                    else if (1 == waitResult)
                    { // configuration has been updated
                        callback?.Debug("Configuration has been updated, connection will be re-opened");
                        client.Close();
                    }
                    else if (2 == waitResult)
                    { // operation has been cancelled
                        break;
                    }
                    else if (258 != waitResult) // WaitHandle.WaitTimeout
                    {
                        callback?.Warning("Un-handled wait result {0}", waitResult);
                    }
                }
                client.Close();
            }
            // configData holds the snapshot from the most recent reopen attempt, so a cancellation
            // after a successful open returns true.
            return null != configData;
        }

        /// <summary>
        /// Processes new data
        /// </summary>
        /// <param name="newData">New data</param>
        /// <param name="buffer">Buffer that should be used to accumulate data</param>
        /// <param name="utcNow">Timestamp of current UTC time</param>
        /// <param name="configData">Object that represent a configuration of a LPR service</param>
        /// <param name="callback"></param>
        /// <returns>If FALSE is returned then no more data is available for reading and the connection should be closed</returns>
        protected bool ProcessData(byte[] newData, MemoryStream buffer, DateTime utcNow, ConfigData configData, IOnvifPluginCallBack callback)
        {
            // Null means nothing was received yet and reading should continue. An empty array is
            // the end-of-stream signal that makes the caller close the connection.
            if (null == newData)
            {
                return true;
            }
            if (0 == newData.Length)
            {
                return false;
            }
            callback?.Trace("Processing {0} byte(s) of new data, {1} byte(s) bufferred:\n{2}",
                newData.Length, buffer.Length, DumpHelper.GetDump(newData, 1024, 32, true, true));
            // AddDataToBuffer returns the MemoryStream's internal array, which can be longer than
            // the stream. That is why the valid length is passed as buffer.Length and not taken
            // from data.Length.
            byte[] data = AddDataToBuffer(newData, buffer, callback);
            int processedCount = ProcessBuffer(data, 0, (int)buffer.Length, utcNow, configData, callback);
            // Only fully framed events, plus any garbage before them, are removed. An incomplete
            // trailing event stays buffered until more bytes arrive.
            if (0 < processedCount)
            {
                RemoveDataFromBuffer(processedCount, buffer, callback);
            }
            return true;
        }

        /// <summary>
        /// Processes buffer to detect new LPR events 
        /// </summary>
        /// <param name="data">Data buffer</param>
        /// <param name="offset">Data offset</param>
        /// <param name="count">Data length</param>
        /// <param name="utcNow">Timestamp of current UTC time</param>
        /// <param name="configData">Object that represent a configuration of a LPR service</param>
        /// <param name="callback"></param>
        /// <returns>Number of handled bytes</returns>
        protected int ProcessBuffer(byte[] data, int offset, int count, DateTime utcNow, ConfigData configData, IOnvifPluginCallBack callback)
        {
            int currentOffset = offset;
            // count acts as an end index, clipped to the array size, as SearchPattern expects.
            int endOfBuffer = Math.Min(data.Length, count);
            while (currentOffset < endOfBuffer)
            {
                // Bytes before the start marker are skipped. They are counted as processed once
                // this event completes, because currentOffset jumps past its end marker.
                int eventStart = SearchPattern(data, currentOffset, endOfBuffer, LprEventStart);
                if (0 > eventStart)
                {
                    // With no start marker in the remaining bytes, nothing further is consumed,
                    // and the worker is asked to reconfigure the device's output format.
                    callback?.Warning("Start pattern was not found, requesting to fix event format");
                    FixEventFormat = true;
                    break;
                }
                eventStart += LprEventStart.Length;
                int eventEnd = SearchPattern(data, eventStart, endOfBuffer, LprEventEnd);
                // SearchPattern returns -1 when the end marker is missing, which is always less
                // than eventStart. The incomplete event waits for more data.
                if (eventEnd < eventStart)
                {
                    callback?.Warning("End pattern was not found; need more data");
                    break;
                }
                // A malformed JSON body is logged and skipped. currentOffset still moves past the
                // end marker, so the bad event is not parsed again.
                try
                {
                    LprEventData eventData = JsonConvert.DeserializeObject<LprEventData>(
                        Encoding.UTF8.GetString(data, eventStart, eventEnd - eventStart));
                    ProcessLprEventData(eventData, utcNow, configData, callback);
                }
                catch (Exception ex)
                {
                    callback?.Warning(ex, "Failed to parse LPR event");
                }
                // Example: start marker at 10 with length 5 gives eventStart 15. An end marker
                // found at 40 moves currentOffset to 45, and the next search starts there.
                currentOffset = eventEnd + LprEventEnd.Length;
            }
            // Returns the bytes consumed from offset. It is zero when the first event is
            // incomplete or no start marker exists.
            return currentOffset - offset;
        }

        /// <summary>
        /// Processes LPR event
        /// </summary>
        /// <param name="data">LPR event data</param>
        /// <param name="utcNow">Timestamp of current UTC time</param>
        /// <param name="configData">Object that represent a configuration of a LPR service</param>
        /// <param name="callback"></param>
        protected void ProcessLprEventData(LprEventData data, DateTime utcNow, ConfigData configData, IOnvifPluginCallBack callback)
        {
            if (null == data)
            {
                return;
            }
            // A missing setting means the server receive time is used as the event time.
            bool useDeviceTimestamp = configData?.UseDeviceTimestamp ?? false;
            callback?.Info("LPR event \"{0}\" received, device timestamp will{1} be used:\n{2}",
                data.Plate, useDeviceTimestamp ? "" : " NOT", data.GetDump(" * "));
            // Without a callback there is nowhere to deliver events, so only the log call above
            // (also skipped) would happen.
            if (null != callback)
            {
                // try parse plate as a service event
                if (ProcessSpecialLprEventData(data, configData, callback))
                {
                    return;
                }
                // convert LPR event data to VCA rule event
                DetectionRect detectionRect = ConvertLprEventToDetectionRect(data, utcNow, configData);
                if (null != detectionRect)
                {
                    int[] channels = null;
                    // The channel list is copied under the lock so that ProcessEvents is called
                    // without holding _lock.
                    lock (_lock)
                    { // copy list of subscribed channels
                        if (0 < _channels.Count)
                        {
                            channels = new int[_channels.Count];
                            _channels.CopyTo(channels);
                        }
                    }
                    if (channels?.Length > 0)
                    {
                        string additionalInfo = GetVcaEventAdditionalInfo(data, detectionRect);
                        // create device events object
                        DeviceEvents deviceEvents = new DeviceEvents()
                        {
                            DetectedObjects = new List<DetectionRect>() { detectionRect },
                            VcaEvents = new List<KeyValuePair<string, string>>()
                        };
                        if (useDeviceTimestamp)
                        {
                            deviceEvents.UtcTime = data.GetTimestamp(true);
                        }
                        else
                        {
                            deviceEvents.UtcTime = utcNow;
                        }
                        // Exactly one rule event is emitted per plate. Blacklisting is checked
                        // before whitelisting, and a plate on neither list gets the plain
                        // detection rule.
                        if (data.IsBlackListed())
                        {
                            deviceEvents.VcaEvents.Add(new KeyValuePair<string, string>(
                                GetFullVcaRuleId(BlackListedLicensePlateDetectedRuleId), additionalInfo));
                        }
                        else if (data.IsWhiteListed())
                        {
                            deviceEvents.VcaEvents.Add(new KeyValuePair<string, string>(
                                GetFullVcaRuleId(WhiteListedLicensePlateDetectedRuleId), additionalInfo));
                        }
                        else
                        {
                            deviceEvents.VcaEvents.Add(new KeyValuePair<string, string>(
                                GetFullVcaRuleId(LicensePlateDetectedRuleId), additionalInfo));
                        }
                        // notify server TCP clients about events
                        foreach (int channel in channels)
                        {
                            callback.ProcessEvents(channel, deviceEvents);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Detects and processes service events
        /// </summary>
        /// <param name="data">LPR event data</param>
        /// <param name="configData">Object that represent a configuration of a LPR service</param>
        /// <param name="callback"></param>
        protected bool ProcessSpecialLprEventData(LprEventData data, ConfigData configData, IOnvifPluginCallBack callback)
        {
            // Returns true only for plates that begin with the test prefix followed by a parseable
            // date/time. Anything else is treated as a normal plate.
            if (null == data || null == data.Plate)
            {
                return false;
            }
            if (!data.Plate.StartsWith(LprTestEventPrefix))
            {
                return false;
            }
            // The parse starts one character after the end of the prefix.
            if (!DateTimeOffset.TryParse(data.Plate.Substring(LprTestEventPrefix.Length + 1), out DateTimeOffset serverUtcTime))
            {
                return false;
            }

            // detect TCP server event from the device

            DateTime? deviceUtcTime = data.GetTimestamp(true);
            callback?.Debug("Server time {0}, device time {1}",
                serverUtcTime.ToString("o"), deviceUtcTime.HasValue ? deviceUtcTime.Value.ToString("o") : null);
            // A test event without a device timestamp is still consumed, but the stored time
            // difference is left unchanged.
            if (deviceUtcTime.HasValue)
            { // calculate device/server time difference
                // Positive when the device clock is ahead. For example, a device timestamp 3 s
                // later than the embedded server time stores +3 s.
                DeviceServerTimeDiff = deviceUtcTime.Value - serverUtcTime.DateTime;
                callback?.Debug("Device/server time difference is {0}", DeviceServerTimeDiff);
            }
            return true;
        }

        /// <summary>
        /// Converts LPR events to detection rect
        /// </summary>
        /// <param name="eventData">LPR event</param>
        /// <param name="utcNow">Timestamp of current UTC time</param>
        /// <param name="configData">Object that represent a configuration of a LPR service</param>
        protected DetectionRect ConvertLprEventToDetectionRect(LprEventData eventData, DateTime utcNow, ConfigData configData)
        {
            if (null == eventData)
            {
                return null;
            }
            DetectionRect detectionRect = new DetectionRect();
            detectionRect.ClassId = ((int)VcaObjectClass.LicensePlate).ToString();
            detectionRect.ClassName = "License plate";
            detectionRect.Identifier = eventData.Tag;
            detectionRect.Value = eventData.Plate;
            // Box size comes from the edges. For example, Left 100 and Right 260 give X 100 and
            // Width 160. Without a position the display times are 0 and the box fields keep their
            // defaults.
            if (eventData.IsPositionDefined())
            {
                detectionRect.X = eventData.Left.Value;
                detectionRect.Y = eventData.Top.Value;
                detectionRect.Width = eventData.Right.Value - eventData.Left.Value;
                detectionRect.Height = eventData.Bottom.Value - eventData.Top.Value;
                detectionRect.DisplayTimeArchive = 500;
                detectionRect.DisplayTimeLive = 500;
            }
            else
            {
                detectionRect.DisplayTimeArchive = 0;
                detectionRect.DisplayTimeLive = 0;
            }
            // Confidence is a percentage scaled to 0..1; for example, 87 gives 0.87. Values above
            // 100 are clamped to 1. Negative values and a missing confidence both become -1.
            if (eventData.Confidence.HasValue)
            {
                detectionRect.Weight = eventData.Confidence.Value / 100.0;
                if (0 > detectionRect.Weight)
                {
                    detectionRect.Weight = -1;
                }
                if (1 < detectionRect.Weight)
                {
                    detectionRect.Weight = 1;
                }
            }
            else
            {
                detectionRect.Weight = -1;
            }
            // Attributes become a comma-separated list of the non-empty fields in this fixed
            // order. Empty fields are skipped without leaving blank entries.
            StringBuilder sb = new StringBuilder();
            AddStringToBuilder(null, eventData.CountryCode, sb);
            AddStringToBuilder(null, eventData.GetDirection(), sb);
            AddStringToBuilder(null, eventData.Make, sb);
            AddStringToBuilder(null, eventData.Model, sb);
            AddStringToBuilder(null, eventData.Color, sb);
            AddStringToBuilder(null, eventData.Class, sb);
            // Here whitelisting is checked first. A plate marked both ways is labelled Whitelist,
            // while the emitted rule event uses the blacklist rule.
            if (eventData.IsWhiteListed())
            {
                AddStringToBuilder(null, "Whitelist", sb);
            }
            else if (eventData.IsBlackListed())
            {
                AddStringToBuilder(null, "Blacklist", sb);
            }
            if (0 < sb.Length)
            {
                detectionRect.Attributes = sb.ToString();
            }
            detectionRect.Delay = 0;
            // The device's processing time is reported as Delay only when events are stamped with
            // server time. With device timestamps, Delay stays 0.
            bool useDeviceTimestamp = configData?.UseDeviceTimestamp ?? false;
            if (!useDeviceTimestamp)
            {
                int processingTime = eventData.ProcessingTime ?? 0;
                if (0 < processingTime)
                {
                    detectionRect.Delay = processingTime;
                }
            }
            return detectionRect;
        }

        /// <summary>
        /// Checks and updates configuration of a TCP server
        /// </summary>
        /// <param name="configData">Configuration data for LPR service</param>
        /// <param name="cancellationToken"></param>
        /// <param name="timeout">Timeout in milliseconds</param>
        /// <param name="tcpServerData">Output argument that will be populated with configuration of a integrated TCP server</param>
        /// <param name="callback"></param>
        protected bool CheckTcpServer(ConfigData configData, CancellationToken cancellationToken, int timeout, TcpServerData tcpServerData, IOnvifPluginCallBack callback)
        {
            // A null configuration is a caller error and throws. Failures inside the server setup
            // are logged and reported as false instead.
            if (null == configData)
            {
                throw new ArgumentNullException(nameof(configData));
            }
            callback?.Trace("Checking configuration of TCP server on {0}:{1}", configData.Host, configData.WebPort);
            try
            {
                // The request is cleared before reconfiguring. If the new format is still wrong,
                // ProcessBuffer sets it again and a later pass retries.
                if (FixEventFormat)
                {
                    callback?.Debug("Resetting request to fix event format");
                    FixEventFormat = false;
                }
                // True means EnableTcpServer changed the device configuration. False means it was
                // already correct or the check failed.
                if (EnableTcpServer(configData, cancellationToken, timeout, tcpServerData, callback))
                {
                    callback?.Debug("Configuration of TCP server on {0}:{1} has been updated", configData.Host, configData.WebPort);
                    return true;
                }
                callback?.Trace("Configuration of TCP server on {0}:{1} has been checked", configData.Host, configData.WebPort);
            }
            catch (Exception ex)
            {
                callback?.Warning(ex, "Failed to check configuration of TCP server of {0}:{1}", configData.Host, configData.WebPort);
            }
            return false;
        }

        /// <summary>
        /// Gets notification template for LPR service
        /// </summary>
        protected string GetTcpServerNotificationTemplate()
        {
            StringBuilder templateBuilder = new StringBuilder();
            // The template is framed by the same marker bytes that ProcessBuffer searches for.
            // Each notification rendered from it then becomes one parseable event.
            templateBuilder.Append(Encoding.UTF8.GetString(LprEventStart));
            templateBuilder.Append("{");
            // Short JSON keys with dollar-delimited placeholders. Numeric fields such as
            // confidence, edges and direction are left unquoted. The list fields yield "1" only
            // when the condition holds, and an empty string otherwise.
            templateBuilder.Append("\"pl\":\"$plateutf8$\",");
            templateBuilder.Append("\"tg\":\"$tag$\",");
            templateBuilder.Append("\"dtu\":\"$utcdate$\",");
            templateBuilder.Append("\"dtl\":\"$date$\",");
            templateBuilder.Append("\"pt\":\"$processingtime$\",");
            templateBuilder.Append("\"cc\":\"$countrycode$\",");
            templateBuilder.Append("\"cf\":$confidence$,");
            templateBuilder.Append("\"l\":$absoluteleft$,");
            templateBuilder.Append("\"t\":$absolutetop$,");
            templateBuilder.Append("\"r\":$absoluteright$,");
            templateBuilder.Append("\"b\":$absolutebottom$,");
            templateBuilder.Append("\"s\":\"$speed$\",");
            templateBuilder.Append("\"di\":$direction$,");
            templateBuilder.Append("\"ma\":\"$make$\",");
            templateBuilder.Append("\"mo\":\"$model$\",");
            templateBuilder.Append("\"co\":\"$color$\",");
            templateBuilder.Append("\"cl\":\"$class$\",");
            templateBuilder.Append("\"bl\":\"$ifblacklist$1$ifblacklist$\",");
            templateBuilder.Append("\"wl\":\"$ifwhitelist$1$ifwhitelist$\",");
            templateBuilder.Append("\"nl\":\"$ifnolist$1$ifnolist$\",");
            templateBuilder.Append("\"id\":\"$id$\"");
            templateBuilder.Append("}");
            templateBuilder.Append(Encoding.UTF8.GetString(LprEventEnd));
            return templateBuilder.ToString();
        }

        protected ConfigData GetConfigDataCopy(bool resetEvent)
        {
            ConfigData configData = null;
            lock (_lock)
            {
                // Builds a new ConfigData field by field. If no configuration was set yet, the
                // result is null, which stops the worker loop.
                if (null != _configData)
                {
                    configData = new ConfigData
                    {
                        Host = (string)_configData.Host?.Clone(),
                        WebPort = _configData.WebPort,
                        Secure = _configData.Secure,
                        Username = (string)_configData.Username?.Clone(),
                        Password = (string)_configData.Password?.Clone()
                    };
                    if (_configData.UserTcpServerPort.HasValue)
                    {
                        configData.UserTcpServerPort = new int?(_configData.UserTcpServerPort.Value);
                    }
                    if (_configData.DefaultTcpServerPort.HasValue)
                    {
                        configData.DefaultTcpServerPort = new int?(_configData.DefaultTcpServerPort.Value);
                    }
                    if (_configData.UseDeviceTimestamp.HasValue)
                    {
                        configData.UseDeviceTimestamp = new bool?(_configData.UseDeviceTimestamp.Value);
                    }
                }
                // The reset is done inside the same lock that UpdateConfig uses to set the event.
                // An update can therefore not slip in between taking the copy and clearing the
                // signal.
                if (resetEvent)
                {
                    _configUpdatedEvent?.Reset();
                }
            }
            return configData;
        }

        protected string GetVcaEventAdditionalInfo(LprEventData data, DetectionRect objectData)
        {
            // Returns null when either input is missing, and an empty string when no field has a
            // value.
            if (null == data || null == objectData)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(objectData.Identifier))
            {
                // Each present field becomes its own "Name:value" line, separated by newlines and
                // in this fixed order.
                AddStringToBuilder(VcaEventAdditionalInfoFields.ObjectId + ":", objectData.Identifier, sb, "\n");
            }
            if (!string.IsNullOrEmpty(objectData.ClassId))
            {
                AddStringToBuilder(VcaEventAdditionalInfoFields.ClassId + ":", objectData.ClassId, sb, "\n");
            }
            if (!string.IsNullOrEmpty(objectData.ClassName))
            {
                AddStringToBuilder(VcaEventAdditionalInfoFields.ClassName + ":", objectData.ClassName, sb, "\n");
            }
            if (!string.IsNullOrEmpty(objectData.Value))
            {
                AddStringToBuilder(VcaEventAdditionalInfoFields.LicensePlate + ":", objectData.Value, sb, "\n");
            }
            if (!string.IsNullOrEmpty(data.Make))
            {
                AddStringToBuilder(VcaEventAdditionalInfoFields.LprCarMaker + ":", data.Make, sb, "\n");
            }
            if (!string.IsNullOrEmpty(data.Color))
            {
                AddStringToBuilder(VcaEventAdditionalInfoFields.LprCarColor + ":", data.Color, sb, "\n");
            }
            if (!string.IsNullOrEmpty(data.Class))
            {
                AddStringToBuilder(VcaEventAdditionalInfoFields.LprCarType + ":", data.Class, sb, "\n");
            }
            if (!string.IsNullOrEmpty(data.CountryCode))
            {
                AddStringToBuilder(VcaEventAdditionalInfoFields.LprCarCountry + ":", data.CountryCode, sb, "\n");
            }
            string direction = data.GetDirection();
            if (!string.IsNullOrEmpty(direction))
            {
                AddStringToBuilder(VcaEventAdditionalInfoFields.LprCarDirection + ":", direction, sb, "\n");
            }
            double? speed = data.GetSpeed();
            // Negative speeds are omitted, and the value is shown with one decimal; for example,
            // 42.37 becomes "42.4".
            if (speed.HasValue && (0 <= speed.Value))
            {
                AddStringToBuilder(VcaEventAdditionalInfoFields.Speed + ":", speed.Value.ToString("F1"), sb, "\n");
            }
            // A non-empty result always ends with a newline.
            if (0 < sb.Length)
            {
                sb.Append("\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Abstract method that must implements TCP server part of the protocol
        /// </summary>
        /// <param name="configData">Configuration data for LPR service</param>
        /// <param name="cancellationToken"></param>
        /// <param name="timeout">Timeout in milliseconds</param>
        /// <param name="tcpServerData">Output argument that will be populated with configuration of a integrated TCP server</param>
        /// <param name="callback"></param>
        protected abstract bool EnableTcpServer(ConfigData configData, CancellationToken cancellationToken, int timeout, TcpServerData tcpServerData, IOnvifPluginCallBack callback);

        protected abstract bool TriggerTestEvent(ConfigData configData, CancellationToken cancellationToken, int timeout);

        /// <summary>
        /// Returns the first index in [offset, count) where the whole pattern starts, or -1 if
        /// there is none. count is an end position, clipped to the array length.
        /// </summary>
        protected int SearchPattern(byte[] data, int offset, int count, byte[] pattern)
        {
            // The last candidate start leaves room for the whole pattern. For example, data length
            // 12 with a 5-byte pattern gives a limit of 8, so the last start tried is 7, which
            // covers indexes 7..11.
            int endOfBuffer = Math.Min(data.Length, count) - pattern.Length + 1;
            for (int i = offset; i < endOfBuffer; i++)
            {
                if (data[i] == pattern[0])
                {
                    // After the first byte matches, the remaining bytes are compared from the last
                    // one backwards. A match is confirmed when index 1 also matches.
                    for (int j = pattern.Length - 1; 1 <= j; j--)
                    {
                        if (data[i + j] != pattern[j])
                        {
                            break; // did not match, try to find from the next position
                        }
                        if ((1 == j))
                        {
                            return i;
                        }
                    }
                }
            }
            return -1;
        }

        protected byte[] AddDataToBuffer(byte[] data, MemoryStream buffer, IOnvifPluginCallBack callback)
        {
            // When the new data would push the buffer past the limit, old bytes are dropped first.
            // If a start marker lies beyond index 0, everything before it is dropped; otherwise
            // the whole buffer is dropped. Example: 30000 buffered with a marker at 1200, plus
            // 4000 new bytes, removes 1200 and leaves 32800.
            if (buffer.Length + data.Length > MaxBufferCapacity)
            {
                long countToRemove = buffer.Length;
                int nextEventIndex = SearchPattern(buffer.GetBuffer(), 0, (int)buffer.Length, LprEventStart);
                if (0 < nextEventIndex)
                {
                    countToRemove = nextEventIndex;
                }
                if (RemoveDataFromBuffer((int)countToRemove, buffer, callback))
                {
                    callback?.Trace("{0} byte(s) of old data has been removed from the buffer", countToRemove);
                }
            }
            buffer.Write(data, 0, data.Length);
            // The returned internal array stays valid only until the next write or length change
            // of the stream.
            return buffer.GetBuffer();
        }

        protected bool RemoveDataFromBuffer(int count, MemoryStream buffer, IOnvifPluginCallBack callback)
        {
            if (0 < count)
            {
                // The remaining bytes are moved to the front of the same array and the length is
                // shortened. The next event then starts at index 0.
                int lengthAfterCopy = (int)(buffer.Length - count);
                if (0 < lengthAfterCopy)
                {
                    byte[] buf = buffer.GetBuffer();
                    Buffer.BlockCopy(
                        buf, count,
                        buf, 0,
                        lengthAfterCopy);
                }
                buffer.SetLength(lengthAfterCopy);
            }
            // Reports true whenever a positive count was requested.
            return 0 < count;
        }

        protected bool AddStringToBuilder(string prefix, string value, StringBuilder builder, string delimiter = ",")
        {
            // Empty values are skipped entirely, so no delimiter or prefix is written for them.
            if (string.IsNullOrEmpty(value) || null == builder)
            {
                return false;
            }
            // The delimiter goes only between entries, never before the first one.
            if (0 < builder.Length && !string.IsNullOrEmpty(delimiter))
            {
                builder.Append(delimiter);
            }
            if (!string.IsNullOrEmpty(prefix))
            {
                builder.Append(prefix);
            }
            builder.Append(value);
            return true;
        }

        #endregion
    }
}
