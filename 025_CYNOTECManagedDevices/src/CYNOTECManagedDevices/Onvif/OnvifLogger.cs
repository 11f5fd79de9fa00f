/*
 * Sets up NLog for the ONVIF code with two targets that share one tab-separated layout: a rolling
 * log file and an in-memory buffer per device. Each target has its own minimum level, read from
 * the registry. The setup runs once, from the static constructor, which also installs the
 * NLog-backed default logger; Initialize lets other classes trigger that constructor. Device logs
 * are opt-in. StartLog creates or reuses a device's buffer and counts one user. The target keeps
 * events only for a DeviceId that has a buffer. GetLog returns the lines newer than a caller's
 * timestamp. RemoveLog releases one user and clears the lines when the count reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Logging;
using Ralsavel.Diagnostics;
using Microsoft.Win32;
using NLog;
using NLog.Config;
using NLog.LayoutRenderers;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;
using LogLevel = NLog.LogLevel;
using CYNOTECManagedDevices.Serialization.Data;

namespace CYNOTECManagedDevices.Onvif
{
    public static class OnvifLogger
    {
        /// <summary>
        /// Guards ConfigureLogger so the NLog configuration is built at most once.
        /// </summary>
        private static bool _initialized;
        /// <summary>
        /// Memory target created by ConfigureLogger. The public methods check for null before using
        /// it.
        /// </summary>
        private static OnvifTarget _onvifTarget;

        static OnvifLogger()
        {
            // Replaces the no-op default logger before configuration, so later log calls go
            // through NLog.
            Logger.Default = NLogLogger.CreateLogger("Default");
            ConfigureLogger();
        }

        /// <summary>
        /// Returns null when there is no memory target, no log was started for the device, or the
        /// device's log has never received a line (index 0). Otherwise the returned TimeStamp is
        /// the line counter to send back as the start of the next request.
        /// </summary>
        public static LogResponse GetLog(int deviceId, LogRequest logRequest)
        {
            if (ReferenceEquals(_onvifTarget, null))
                return null;
            if (_onvifTarget.GetLog(deviceId, logRequest.TimeStamp,
                out var entries, out var timeStamp))
            {
                return new LogResponse
                {
                    TimeStamp = timeStamp,
                    Entries = entries
                };
            }

            return null;
        }

        /// <summary>
        /// The static constructor runs before this body, so by the time the flag is set,
        /// configuration is already done.
        /// </summary>
        public static void Initialize()
        {
            _initialized = true;
        }

        /// <summary>
        /// A zero timeout releases the log at once. Otherwise the release runs on a background task
        /// after the delay, and the caller does not wait for it.
        /// </summary>
        public static void RemoveLog(int deviceId, TimeSpan timeOut)
        {
            if (ReferenceEquals(_onvifTarget, null))
                return;
            if (timeOut == TimeSpan.Zero)
            {
                RemoveLog(deviceId);
                return;
            }

            Task.Run(async () =>
            {
                await Task.Delay(timeOut);
                RemoveLog(deviceId);
            });
        }

        public static void StartLog(int deviceId)
        {
            _onvifTarget?.StartLog(deviceId);
        }

        private static void ConfigureLogger()
        {
            if (_initialized)
                return;
            _initialized = true;

            // Registers the custom stack renderer and the memory target type under the names the
            // layout and the target attribute use.
            LayoutRenderer.Register<StackLayoutRenderer>("stack");
            Target.Register<OnvifTarget>("Onvif");
            var configuration = new LoggingConfiguration();
            configuration.LoggingRules.Clear();
            // Tab-separated fields: timestamp, process, thread, upper-case level, stack, the
            // DeviceId, Host and Channel context values, the nested context joined with |, and the
            // message. Only when an exception is attached, the exception with up to 10 inner
            // levels and up to 16 stack frames follows on tab-indented lines.
            const string layoutText = "${longdate}\t" +
                                      "${processid}\t" +
                                      "${threadid}\t" +
                                      "${level:uppercase=true}\t" +
                                      "${stack}\t" +
                                      "${mdlc:item=DeviceId} " +
                                      "${mdlc:item=Host} " +
                                      "${mdlc:item=Channel}\t" +
                                      "${ndlc:bottomFrames=-1:topFrames=-1:separator=|}\t" +
                                      "${message}" +
                                      "${onexception:$\r\n\t" +
                                      "${exception:format=ToString,Data:" +
                                      "maxInnerExceptionLevel=10:" +
                                      "separator=\r\n\t:" +
                                      "exceptionDataSeparator=\r\n\t}" +
                                      "${stacktrace:" +
                                      "format=DetailedFlat:" +
                                      "topFrames=16:" +
                                      "skipFrames=0:" +
                                      "separator=\r\n\t}}";
            // The file rolls over above 16 MB (16 * 1024 * 1024 bytes), and up to 10 archives are
            // kept, each numbered by a suffix.
            var logTarget = new FileTarget("logfile")
            {
                FileName =
                    Trace.LogDirectory + @"/OnvifLogs/Onvif.log",
                Layout = layoutText,
                MaxArchiveFiles = 10,
                ArchiveAboveSize = 16 * 1024 * 1024,
                ArchiveSuffixFormat = ".{#}",
                EnableFileDelete = true,
                OptimizeBufferReuse = true
            };
            // Writes go through an async queue that grows when full instead of dropping entries or
            // blocking.
            var wrapper = new AsyncTargetWrapper(logTarget)
            {
                OverflowAction = AsyncTargetWrapperOverflowAction.Grow,
                Name = @"logfileAtw"
            };

            configuration.AddTarget(wrapper);

            // Defaults to Error. A missing, unreadable or unparsable registry value leaves the
            // default in place.
            var minFileLevel = LogLevel.Error;
            try
            {
                minFileLevel = LogLevel.FromString(ReadRegistryValue(
                    @"HKEY_LOCAL_MACHINE\SOFTWARE\CYTETIX\RalsaVel\Server\ManagedDevices\Onvif",
                    "LogLevel",
                    minFileLevel.ToString()));
            }
            catch
            {
            }

            configuration.LoggingRules.Add(
                new LoggingRule(@"*", minFileLevel, wrapper));

            // The memory target has its own threshold, Info by default, read the same way.
            var minMemoryLogLevel = LogLevel.Info;
            try
            {
                minMemoryLogLevel = LogLevel.FromString(ReadRegistryValue(
                    @"HKEY_LOCAL_MACHINE\SOFTWARE\CYTETIX\RalsaVel\Server\ManagedDevices\Onvif",
                    "MemoryLogLevel",
                    minMemoryLogLevel.ToString()));
            }
            catch
            {
            }

            // Buffer size per device in megabytes, 1 by default. Parsed values are clamped to
            // 0..1024, so 2048 becomes 1024 and a negative value becomes 0, which turns the device
            // buffers off.
            double logDeviceOnvifSizeMb = 1;
            try
            {
                logDeviceOnvifSizeMb = double.Parse(ReadRegistryValue(
                    @"HKEY_LOCAL_MACHINE\SOFTWARE\CYTETIX\RalsaVel\Server\ManagedDevices\Onvif",
                    "MemoryLogSizeMBPerDevice",
                    logDeviceOnvifSizeMb.ToString()));
                if (logDeviceOnvifSizeMb > 1024)
                    logDeviceOnvifSizeMb = 1024;
                if (logDeviceOnvifSizeMb < 0)
                    logDeviceOnvifSizeMb = 0;
            }
            catch
            {
                // ignored
            }

            // MaxSize is in bytes, so 1 MB gives 1048576, which each DeviceLog turns into a cap of
            // 524288 characters. IncludeMdlc puts the context DeviceId into the properties that
            // Write checks.
            var memoryLogTarget = new OnvifTarget("onvif")
            {
                Layout = layoutText,
                IncludeMdlc = true,
                MaxSize = (int)(logDeviceOnvifSizeMb * 1024 * 1024),
            };
            configuration.AddTarget(memoryLogTarget);
            configuration.LoggingRules.Add(
                new LoggingRule(@"*", minMemoryLogLevel,
                    memoryLogTarget));

            // Kept so the static methods can reach the device buffers.
            _onvifTarget = memoryLogTarget;

            LogManager.Configuration = configuration;
        }

        /// <summary>
        /// Falls back to the default when the key is missing (null result), when the value is
        /// absent, when the call throws, or when the stored value is not of type T, for example a
        /// number read as a string.
        /// </summary>
        private static T ReadRegistryValue<T>(string keyName, string valueName, T defaultValue)
        {
            try
            {
                return (T)(Registry.GetValue(keyName, valueName, defaultValue) ?? defaultValue);
            }
            catch
            {
                return defaultValue;
            }
        }

        private static void RemoveLog(int deviceId)
        {
            _onvifTarget?.RemoveLog(deviceId);
        }
    }

    /// <summary>
    /// NLog target that keeps rendered lines in a bounded buffer per device id. It fills only ids
    /// that were registered through StartLog.
    /// </summary>
    [Target("Onvif")]
    public sealed class OnvifTarget : TargetWithContext
    {
        /// <summary>
        /// RemoveLog only clears a log's lines and leaves the log in this map.
        /// </summary>
        private readonly System.Collections.Concurrent.ConcurrentDictionary<int, DeviceLog> _deviceLogs =
            new System.Collections.Concurrent.ConcurrentDictionary<int, DeviceLog>();

        public OnvifTarget()
        {
            OptimizeBufferReuse = true;
            // Default cap of 1 MB; ConfigureLogger sets the registry-based value instead.
            MaxSize = 1024 * 1024;
        }

        public OnvifTarget(string name) : this()
        {
            Name = name;
        }

        public int MaxSize { get; set; }

        /// <summary>
        /// Reports false when the device has no log or its counter is still 0. Otherwise timeStamp
        /// is the current line counter.
        /// </summary>
        public bool GetLog(int deviceId, long startFrom, out List<string> entries, out long timeStamp)
        {
            entries = null;
            timeStamp = 0;
            var deviceLog = Helpers.GetValueOrDefault(_deviceLogs, deviceId);
            if (deviceLog is null)
                return false;

            timeStamp = deviceLog.GetEntries(startFrom, out entries);

            return timeStamp != 0;
        }

        public void RemoveLog(int deviceId)
        {
            Helpers.GetValueOrDefault(_deviceLogs, deviceId)?.Release(true);
        }

        /// <summary>
        /// Each call adds one user, and the lines are cleared only after a matching RemoveLog for
        /// each call: two StartLog calls need two RemoveLog calls.
        /// </summary>
        public void StartLog(int deviceId)
        {
            _deviceLogs.GetOrAdd(deviceId, _ => new DeviceLog(this)).Use();
        }

        /// <summary>
        /// Events without an int DeviceId in their context are dropped. The rest are rendered and
        /// passed to the device's log if one exists. Any exception here is swallowed rather than
        /// returned to NLog.
        /// </summary>
        protected override void Write(LogEventInfo logEvent)
        {
            try
            {
                var contextProperties = GetContextProperties(logEvent);
                if (contextProperties is null)
                    return;
                if (!contextProperties.TryGetValue("DeviceId", out var value))
                    return;
                if (!(value is int deviceId))
                    return;
                var renderLogEvent = RenderLogEvent(Layout, logEvent);
                var deviceLog = Helpers.GetValueOrDefault(_deviceLogs, deviceId);
                deviceLog?.Write(renderLogEvent);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Bounded list of rendered lines for one device, guarded by locking the list. _index
        /// counts every line ever written and serves as the timestamp clients poll with. _useCount
        /// tracks StartLog and RemoveLog calls.
        /// </summary>
        private class DeviceLog
        {
            /// <summary>
            /// Bytes per character, used to turn the byte cap into a character cap.
            /// </summary>
            private static readonly int CharSize = 2;
            private readonly int _maxCharCount;
            private readonly List<string> _entries = new List<string>();
            private long _charsCount;
            private long _index;
            private int _useCount;

            public DeviceLog(OnvifTarget target)
            {
                _maxCharCount = target.MaxSize / CharSize;
            }

            /// <summary>
            /// Resets the lines and the size but not _index, so timestamps keep rising across
            /// clears.
            /// </summary>
            public void Clear()
            {
                lock (_entries)
                {
                    _entries.Clear();
                    _charsCount = 0;
                }
            }

            /// <summary>
            /// delta is the number of lines written since the caller's start. An equal start
            /// returns an empty list, and a start above _index returns every buffered line.
            /// Otherwise the last delta lines are returned, limited to what is still buffered. With
            /// _index 10 and 5 lines buffered, start 7 gives the last 3, and start 2 gives delta 8,
            /// capped to all 5.
            /// </summary>
            public long GetEntries(long start, out List<string> entries)
            {
                lock (_entries)
                {
                    entries = null;
                    var delta = _index - start;
                    if (delta == 0)
                    {
                        entries = new List<string>();
                    }
                    else if (delta < 0)
                    {
                        entries = _entries.ToList();
                    }
                    else if (delta > 0)
                    {
                        if (delta > _entries.Count)
                            delta = _entries.Count;
                        var startPos = (int)(_entries.Count - delta);
                        if (startPos < 0)
                            startPos = 0;
                        var count = _entries.Count - startPos;
                        entries = _entries.GetRange(startPos, count).ToList();
                    }

                    return _index;
                }
            }

            public void Release(bool clear)
            {
                lock (_entries)
                {
                    _useCount--;
                    if (_useCount == 0 && clear)
                        Clear();
                }
            }

            public void Use()
            {
                lock (_entries)
                {
                    _useCount++;
                }
            }

            /// <summary>
            /// A cap of zero turns the log off. Each line raises _index and the character total,
            /// then lines are dropped from the front until the total fits; the newest line is
            /// always kept, even if it alone is over the cap. Example: cap 10 and three lines of 4
            /// characters; the third brings the total to 12, and dropping the first leaves 8.
            /// </summary>
            public void Write(string text)
            {
                if (_maxCharCount == 0)
                    return;
                lock (_entries)
                {
                    _index += 1;
                    _entries.Add(text);
                    _charsCount += text.Length;
                    var i = 0;
                    for (; _charsCount > _maxCharCount && i < _entries.Count - 1; i++)
                    {
                        _charsCount -= _entries[i].Length;
                    }

                    if (i > 0)
                        _entries.RemoveRange(0, i);
                }
            }
        }
    }
}
