/*
 * NLog target that keeps a bounded in-memory list of rendered messages for each integer id, so the
 * output tied to one resource can be fetched piece by piece. StartLog and RemoveLog bracket
 * interest in an id with a use count. Write sends an event to the log named by its ResourceId
 * context property and drops the event if no such log exists. Readers pass back the timestamp from
 * their previous TryGetLog call to receive only newer lines.
 */
using Managed.Common.Extensions;
using NLog;
using NLog.Targets;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Managed.Common.Logging
{
    [Target("resource")]
    public sealed class ResourceTarget : TargetWithContext
    {
        #region Constructors

        public ResourceTarget()
        {
            // Each log divides this by CharSize once, when it is created, so changing MaxSize
            // later only affects logs created afterwards.
            MaxSize = 1024 * 1024;
        }

        public ResourceTarget(string name)
            : this()
        {
            Name = name;
        }

        #endregion

        #region Properties

        public int MaxSize { get; set; }

        #endregion

        #region Methods

        public void RemoveLog(int id)
        {
            // This only lowers the use count and clears the entries when the count reaches zero;
            // the log object stays registered, so later events with this id are still recorded.
            DictionaryExtensions.GetValueOrDefault(_logs, id)?.Release(true);
        }

        public void StartLog(int id)
        {
            _logs.GetOrAdd(id, x => new ResourceLog(this)).Use();
        }

        public bool TryGetLog(int id, long startFrom, out List<string> entries, out long timeStamp)
        {
            entries = null;
            timeStamp = 0;

            ResourceLog log = DictionaryExtensions.GetValueOrDefault(_logs, id);
            if (log == null)
                return false;

            timeStamp = log.GetEntries(startFrom, out entries);

            // A log that has never been written to returns timestamp 0, so this reports false
            // until the first entry arrives.
            return timeStamp != 0;
        }

        #endregion

        #region TargetWithContext overrides

        protected override void Write(LogEventInfo logEvent)
        {
            try
            {
                IDictionary<string, object> properties = GetContextProperties(logEvent);
                if (properties == null)
                    return;

                if (!properties.TryGetValue(IdPropertyName, out object value))
                    return;

                int id;

                // Only a boxed int matches; an id stored as a long or a string is ignored.
                if (value is int)
                    id = (int)value;
                else
                    return;

                ResourceLog log = DictionaryExtensions.GetValueOrDefault(_logs, id);
                if (log == null)
                    return;

                log.Write(RenderLogEvent(Layout, logEvent));
            }
            catch
            {
            }
        }

        #endregion

        #region Private fields

        private readonly ConcurrentDictionary<int, ResourceLog> _logs = new ConcurrentDictionary<int,ResourceLog>();
        public static readonly string IdPropertyName = "ResourceId";
        #endregion

        #region ResourceLog

        private class ResourceLog
        {
            #region Static fields

            private static readonly int CharSize = 2;

            #endregion

            #region Constructors

            public ResourceLog(ResourceTarget target)
            {
                // With the default 1024*1024 this allows 524288 characters; a MaxSize below 2
                // gives 0, and the log then ignores every write.
                _maxCharCount = target.MaxSize / CharSize;
            }

            #endregion

            #region Methods

            public void Clear()
            {
                lock (_entries)
                {
                    _entries.Clear();

                    _charsCount = 0;
                }
            }

            public long GetEntries(long start, out List<string> entries)
            {
                lock (_entries)
                {
                    entries = null;

                    // _index counts every write ever made, so moveBack is the number of entries
                    // newer than start. Example: _index 10, with writes 7–10 kept and start 8,
                    // gives moveBack 2, startIdx 2, and returns entries 9 and 10. Start 3 clamps
                    // moveBack to 4 and returns all four; a start beyond _index also returns
                    // everything kept.
                    long moveBack = _index - start;

                    if (moveBack == 0)
                        entries = new List<string>();
                    else if (moveBack < 0)
                        entries = _entries.ToList();
                    else
                    {
                        if (moveBack > _entries.Count)
                            moveBack = _entries.Count;

                        int startIdx = (int)(_entries.Count - moveBack);

                        if (startIdx < 0)
                            startIdx = 0;

                        int count = _entries.Count - startIdx;

                        entries = _entries.GetRange(startIdx, count).ToList();
                    }

                    return _index;
                }
            }

            public void Release(bool clear)
            {
                lock (_entries)
                {
                    _useCount--;

                    if ((_useCount <= 0) & clear)
                        Clear();
                }
            }

            public void Use()
            {
                lock (_entries)
                    _useCount++;
            }

            public void Write(string text)
            {
                if (_maxCharCount == 0)
                    return;

                lock (_entries)
                {
                    _index++;

                    _entries.Add(text);

                    _charsCount += text.Length;

                    int idx;
                    // Drops the oldest entries until the total is under the limit, but never the
                    // newest entry, so a single oversize entry is kept. Example: limit 10 and
                    // lengths [4, 4]; writing 5 gives 13, and dropping the first entry leaves [4,
                    // 5] at 9.
                    for (idx = 0; (_charsCount > _maxCharCount) && (idx < (_entries.Count - 1)); idx++)
                        _charsCount -= _entries[idx].Length;

                    if (idx > 0)
                        _entries.RemoveRange(0, idx);
                }
            }

            #endregion

            #region Private fields

            private readonly int _maxCharCount;
            private readonly List<string> _entries = new List<string>();

            private long _charsCount;
            private long _index;
            private int _useCount;

            #endregion
        }

        #endregion
    }
}
