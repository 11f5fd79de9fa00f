/*
 * Holds recently added messages for a fixed interval so callers can poll them per channel and
 * resume from the sequence number they got back last time. Add appends an entry and starts the
 * timer, each timer tick trims expired entries from the front, and Reset renumbers from zero under
 * a new session id. Every member locks the entry list because the timer raises Elapsed on a pool
 * thread.
 */
using System;
using System.Collections.Generic;
using CYNOTECManagedDevices.Serialization.Data;
using System.Timers;

namespace CYNOTECManagedDevices.Onvif
{
    public class MessageCache : IDisposable
    {
        public TimeSpan EntryExpirationInterval { get; } = TimeSpan.FromSeconds(30);

        private readonly Timer _cleanupTimer;
        private readonly List<MessageCacheEntry> _entries = new List<MessageCacheEntry>();
        private bool _disposed;
        /// <summary>
        /// Number of the newest entry, counting from 1; trimming leaves it unchanged, so the first
        /// retained entry is always _id - Count + 1.
        /// </summary>
        private long _id;
        private string _sessionId = Guid.NewGuid().ToString("D");

        public MessageCache()
        {
            _cleanupTimer = new Timer(EntryExpirationInterval.TotalMilliseconds);
            _cleanupTimer.Elapsed += _cleanupTimer_Elapsed;
        }

        public void Dispose()
        {
            lock (_entries)
            {
                if (_disposed)
                    return;
                _cleanupTimer.Dispose();
                _disposed = true;
            }
        }

        public void Add(Message message)
        {
            lock (_entries)
            {
                if (_disposed)
                    return;

                // Every entry gets the same lifetime, so expirations rise with list order, which
                // TrimExpired relies on.
                MessageCacheEntry entry = new MessageCacheEntry(message, DateTime.UtcNow + EntryExpirationInterval, message.ChannelId);
                _entries.Add(entry);
                _id++;
                _cleanupTimer.Start();
            }
        }

        public (string sessionId, long end, Message[] messages) GetEntries(int channelId, string sessionId, long start, int max)
        {
            lock (_entries)
            {
                // Changed sessionId. Start from the beginning.
                if (_sessionId != sessionId)
                    start = 0;

                List<Message> messages = new List<Message>();
                long id;
                // Example: _id 10 with 4 entries left gives first id 7, so start 9 maps to index
                // 2, and any start below 7 is clamped to index 0.
                long firstEntryId = _id - _entries.Count + 1;
                int index = (int)(start - firstEntryId);
                if (index < 0)
                    index = 0;

                if (index > _entries.Count - 1)
                {
                    // Start lies past the newest entry, so nothing is returned and the next start
                    // is the number the next Add will get.
                    id = _id + 1;
                }
                else
                {
                    long entryId = firstEntryId + index - 1;
                    for (int i = index; i < _entries.Count; i++)
                    {
                        entryId++;
                        MessageCacheEntry entry = _entries[i];
                        // Entries with ChannelId -1 go to every channel.
                        if (entry.ChannelId == channelId || entry.ChannelId == -1)
                        {
                            messages.Add(entry.Message);
                            // A max of zero or less never matches here, so all remaining matches
                            // are returned.
                            if (messages.Count == max)
                                break;
                        }
                    }
                    // In the example with no max reached, ids 9 and 10 are scanned and end is 11;
                    // after a break, end is the id after the last entry taken.
                    id = entryId + 1;
                }

                return (_sessionId, id, messages.ToArray());
            }
        }

        public void Reset()
        {
            lock (_entries)
            {
                if (_disposed)
                    return;

                _entries.Clear();
                _sessionId = Guid.NewGuid().ToString("D");
                _id = 0;
                _cleanupTimer.Stop();
            }
        }

        private void _cleanupTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (_entries)
            {
                TrimExpired();
                _cleanupTimer.Enabled = _entries.Count > 0;
            }
        }

        private void TrimExpired()
        {
            DateTime now = DateTime.UtcNow;
            // First unexpired entry; everything before it has expired because expirations rise
            // with order, and -1 means all have expired.
            int index = _entries.FindIndex(x => x.UtcAbsoluteExpiration > now);
            if (index < 0)
                _entries.Clear();
            else
                _entries.RemoveRange(0, index);
        }

        private class MessageCacheEntry
        {
            public MessageCacheEntry(Message message, DateTime utcAbsoluteExpiration, int channelId)
            {
                Message = message;
                UtcAbsoluteExpiration = utcAbsoluteExpiration;
                ChannelId = channelId;
            }

            public int ChannelId { get; }
            public DateTime UtcAbsoluteExpiration { get; }
            public Message Message { get; }
        }
    }

}
