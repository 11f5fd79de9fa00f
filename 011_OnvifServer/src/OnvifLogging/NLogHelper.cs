/*
 * Holds two NLog extensions. ResourceTarget keeps, for each integer ResourceId taken from scope
 * properties, a bounded in-memory list of rendered log lines that callers can read back
 * incrementally. A log exists only after StartLog, and events for unknown ids are dropped. Each
 * log counts its users and trims its oldest lines to stay under a character budget derived from
 * MaxSize. StackLayoutRenderer prints the first stack frame outside logging code as "file(line):
 * Type::Method".
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Managed.Common.Logging;
using NLog;
using NLog.LayoutRenderers;
using NLog.Targets;

namespace OnvifLogging
{
    static class DictionaryExtensions
    {
        /// <summary>
        /// Returns the stored value when the key exists; otherwise runs create once for this call
        /// and stores its result under the key.
        /// </summary>
        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> create)
        {
            if (dictionary.TryGetValue(key, out var value)) return value;
            value = create();
            dictionary[key] = value;
            return value;
        }
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out var value) ? value : default(TValue);
        }
    }

    [Target("resource")]
    public sealed class ResourceTarget : TargetWithContext
    {
        private class ResourceLog
        {
            private static readonly int CharSize = sizeof(char);

            private readonly int _maxCharCount;
            private readonly List<string> _entries = new List<string>();
            private long _charsCount;
            /// <summary>
            /// Counts every write ever made and is never reset, even by Clear. Readers treat it as
            /// their position in the stream.
            /// </summary>
            private long _index;
            private int _useCount;

            public ResourceLog(ResourceTarget target)
            {
                // MaxSize is in bytes and a char is two bytes, so the default 1048576 allows
                // 524288 chars. A MaxSize below 2 gives 0, and Write then stores nothing. The
                // value is read only here, so later MaxSize changes don't affect this log.
                _maxCharCount = target.MaxSize / CharSize;
            }

            public void Clear()
            {
                lock (_entries)
                {
                    _entries.Clear();
                    _charsCount = 0;
                }
            }

            /// <param name="start">Non-negative numner of entries(messages) from the end.</param>
            /// <returns>0 if no entries are available</returns>
            public long GetEntries(long start, out List<string> entries)
            {
                lock (_entries)
                {
                    entries = null;

                    // diff is how many writes the caller has not seen. Example: _index 12 with 5
                    // stored entries and start 10 gives diff 2, index 3 and count 2, so the newest
                    // two are returned. A start of 0 gives diff 12, clamped to 5, so all are
                    // returned. A start above _index returns everything.
                    var diff = _index - start;
                    if (diff == 0)
                        entries = new List<string>();
                    else if (diff < 0)
                        entries = _entries.ToList();
                    else
                    {
                        if (diff > _entries.Count) diff = _entries.Count;

                        var index = (int)(_entries.Count - diff);
                        if (index < 0) index = 0;
                        var count = _entries.Count - index;

                        entries = _entries.GetRange(index, count).ToList();
                    }

                    return _index;
                }
            }

            /// <summary>
            /// Drops one use. When none remain and clear is true, the entries are emptied, but the
            /// object stays in the target's dictionary. Writes for its id are therefore still
            /// stored, and a later StartLog reuses it.
            /// </summary>
            public void Release(bool clear)
            {
                lock (_entries)
                {
                    --_useCount;
                    if (_useCount <= 0 && clear)
                        Clear();
                }
            }

            public void Use()
            {
                lock (_entries)
                    ++_useCount;
            }

            public void Write(string text)
            {
                if (_maxCharCount == 0)
                    return;

                lock (_entries)
                {
                    ++_index;
                    _entries.Add(text);
                    _charsCount += text.Length;

                    // Removes the oldest entries until the total fits, but never the newest one.
                    // Example: with a 10-char budget and entries of 4 and 4, adding 5 makes 13,
                    // dropping the first 4 leaves 9, and trimming stops.
                    int index = 0;
                    while (_charsCount > _maxCharCount && index < _entries.Count - 1)
                        _charsCount -= _entries[index++].Length;

                    if (index > 0)
                        _entries.RemoveRange(0, index);
                }
            }
        }

        public static readonly string IdPropertyName = "ResourceId";

        private readonly ConcurrentDictionary<int, ResourceLog> _logs = new ConcurrentDictionary<int, ResourceLog>();

        public ResourceTarget()
        {
            MaxSize = 1048576;
        }

        public ResourceTarget(string name) : this()
        {
            Name = name;
        }

        public int MaxSize { get; set; }

        public void RemoveLog(int id)
        {
            _logs.GetValueOrDefault(id)?.Release(true);
        }

        public void StartLog(int id)
        {
            // StartLog must run before events for an id are kept. It creates the log on first use
            // and counts one more user on every call.
            _logs.GetOrAdd(id, x => new ResourceLog(this)).Use();
        }

        public bool TryGetLog(int id, long startFrom, out List<string> entries, out long timeStamp)
        {
            entries = null;
            timeStamp = 0;
            var log = _logs.GetValueOrDefault(id);
            if (log == null)
                return false;

            timeStamp = log.GetEntries(startFrom, out entries);

            // False when the id has no log or nothing was ever written to it, because the write
            // counter is still 0.
            return timeStamp != 0;
        }

        protected override void Write(LogEventInfo logEvent)
        {
            // All failures are swallowed so that a broken property or render never disturbs the
            // code that logged.
            try
            {
                var properties = GetContextProperties(logEvent);
                if (properties == null)
                    return;
                if (!properties.TryGetValue(IdPropertyName, out object value))
                    return;
                int resourceId;
                // Only a boxed int is accepted. A ResourceId pushed as a long or string is
                // ignored.
                if (value is int)
                    resourceId = (int)value;
                else
                    return;
                var resourceLog = _logs.GetValueOrDefault(resourceId);
                resourceLog?.Write(RenderLogEvent(Layout, logEvent));
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Renders the calling location for the "${stack}" layout token, or an empty string when the
    /// event has no stack trace or no suitable frame.
    /// </summary>
    [LayoutRenderer("stack")]
    public class StackLayoutRenderer : LayoutRenderer
    {
        protected override void Append(System.Text.StringBuilder builder, LogEventInfo logEvent)
        {
            builder.Append(FormatStackFrame(
                GetLowerStackFrame(logEvent.StackTrace, logEvent.UserStackFrameNumber)
                ));
        }

        static string FormatStackFrame(StackFrame frame)
        {
            if (frame == null)
                return "";

            var method = frame.GetMethod();
            var declaringTypeName = method.DeclaringType?.Name ?? "";

            return $"{Path.GetFileName(frame.GetFileName())}({frame.GetFileLineNumber()}): {declaringTypeName}::{method.Name}";
        }

        private static StackFrame GetLowerStackFrame(StackTrace stackTrace, int start)
        {
            var stackFrames = stackTrace?.GetFrames();

            if (stackFrames == null)
                return null;

            // Starting at NLog's user frame, the loop skips frames whose declaring type implements
            // ILogger, derives from LayoutRenderer or is LoggerExtensions, and frames whose method
            // carries IgnoreStackFrame. The first remaining frame is the real caller.
            for (int i = start; i < stackFrames.Length; ++i)
            {
                var stackFrame = stackFrames[i];
                var methodInfo = stackFrame.GetMethod();
                var declaringType = methodInfo.DeclaringType;

                if (!typeof(ILogger).IsAssignableFrom(declaringType) &&
                    !typeof(LayoutRenderer).IsAssignableFrom(declaringType) &&
                    !typeof(LoggerExtensions).IsAssignableFrom(declaringType) &&
                    methodInfo.GetCustomAttributes(typeof(IgnoreStackFrameAttribute), false).Length == 0)
                {
                    return stackFrame;
                }
            }
            return null;
        }
    }
}
