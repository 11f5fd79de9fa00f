/*
 * Holds per-device state for recording and event queries, and supplies synthetic data for tests.
 * Recordings are fetched through the event handler's OnRequestServerRecordings and the last list
 * is cached; GetRecordings returns that list until a new fetch replaces it. SearchEventsAsync
 * validates a UTC time range and delivers no events. The static test helper builds a large,
 * repeatable recording list covering the past month. It also streams a few motion start and end
 * events over a range, forward or backward, through a chunk callback.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace OnvifServer
{
    internal class OnvifServerContext
    {
        /// <summary>
        /// Returns the last fetched list, or null before any fetch. Reading it never triggers a
        /// fetch.
        /// </summary>
        public List<RecordingData>? Recordings => _recordings;

        public OnvifServerContext(int id, IOnvifServerManagerEventHandler eventHandler)
        {
            _id = id;
            _eventHandler = eventHandler;
        }

        public void UpdateConfiguration(Config config)
        {
            _config = config;
        }

        /// <summary>
        /// With no event handler the result is an empty list. The handler may also return null;
        /// that null is cached, so the next GetRecordings call fetches again.
        /// </summary>
        public List<RecordingData>? GetRecordingsFromServer()
        {
            List<RecordingData>? recordings;
            if (_eventHandler != null)
            {
                _eventHandler.OnRequestServerRecordings(_id, out recordings);
            }
            else
            {
                recordings = new List<RecordingData>();
            }
            _recordings = recordings;
            return recordings;
        }

        /// <summary>
        /// The token only prevents the work from starting if it is already cancelled. Once
        /// GetRecordingsFromServer runs, it is not interrupted.
        /// </summary>
        public Task<List<RecordingData>?> GetRecordingsFromServerAsync(CancellationToken cancellationToken)
        {
            // Run synchronous GetRecordingsFromServer() on thread pool with cancellation
            return Task.Run(GetRecordingsFromServer, cancellationToken);
        }

        /// <summary>
        /// A non-null cached list always wins, so a fetch happens only when nothing non-null has
        /// been stored.
        /// </summary>
        public List<RecordingData>? GetRecordings()
        {
            if (null != _recordings)
            {
                return _recordings;
            }

            return GetRecordingsFromServer();
        }

        public virtual async Task SearchEventsAsync(
            object filter,
            DateTime startPointUtc,
            DateTime endPointUtc,
            bool backward,
            Action<DateTime, IReadOnlyList<DomainEvent>> onChunk,
            CancellationToken ct)
        {
            // Arguments are checked before the token, so bad input throws even when cancelled.
            // Both times must have Kind Utc, and a range where start equals end is accepted.
            if (onChunk == null)
            {
                throw new ArgumentNullException(nameof(onChunk));
            }
            if (startPointUtc.Kind != DateTimeKind.Utc || endPointUtc.Kind != DateTimeKind.Utc)
            {
                throw new ArgumentException("startPointUtc and endPointUtc must be UTC.");
            }
            if (startPointUtc > endPointUtc)
            {
                throw new ArgumentException("startPointUtc must be <= endPointUtc.");
            }

            // No events – just respect the cancellation token.
            ct.ThrowIfCancellationRequested();
        }

        private readonly IOnvifServerManagerEventHandler _eventHandler;
        private readonly int _id;
        /// <summary>
        /// Volatile means a thread reading these fields sees the latest reference written by
        /// another thread.
        /// </summary>
        private volatile Config? _config;
        private volatile List<RecordingData>? _recordings;
    }

    internal static class OnvifServerContextTestHelper
    {
        /// <summary>
        /// Splits the span from one month ago to now into 100000 equal slots and places one
        /// recording in each. For example, a 30-day span gives slots of 25.92 seconds. The fixed
        /// seed repeats the same random trims on every run, but all times move with the current
        /// clock.
        /// </summary>
        internal static List<RecordingData> GetTestRecordings()
        {
            var now = DateTime.UtcNow;
            var startUtc = now.AddMonths(-1);
            double spanSeconds = (now - startUtc).TotalSeconds;
            if (spanSeconds <= 0)
            {
                spanSeconds = 60 * 60 * 24 * 30; // fallback: 30 days
            }

            var rnd = new Random(12345);
            double slotSeconds = spanSeconds / 100000.0;

            var recordings = new List<RecordingData>(100000);

            for (int i = 0; i < 100000; i++)
            {
                DateTime slotStart = startUtc.AddSeconds(slotSeconds * i);
                // The last slot ends exactly at now, so rounding in slotSeconds * i leaves no gap
                // before the present.
                DateTime slotEnd = (i == 99999) ? now : startUtc.AddSeconds(slotSeconds * (i + 1));

                double slotSec = (slotEnd - slotStart).TotalSeconds;
                // Slots shorter than 60 seconds are trimmed as if they were 60. A 25.92-second
                // slot gets trims of up to 21 seconds per side, so the trimmed window is under 30
                // seconds. The branch below then widens it to the slot, and then to 30 seconds
                // from slotStart.
                if (slotSec < 60) slotSec = 60;

                // Trim up to 35% of the slot from each side
                double maxTrim = Math.Max(0, slotSec * 0.35);
                double startTrim = rnd.NextDouble() * maxTrim;
                double endTrim = rnd.NextDouble() * maxTrim;

                DateTime windowStart = slotStart.AddSeconds(startTrim);
                DateTime windowEnd = slotEnd.AddSeconds(-endTrim);

                if (windowEnd <= windowStart.AddSeconds(30))
                {
                    // Window too small - use the whole slot, at least 30 seconds
                    windowStart = slotStart;
                    windowEnd = slotEnd;
                    if (windowEnd <= windowStart.AddSeconds(30))
                    {
                        windowEnd = windowStart.AddSeconds(30);
                    }
                }

                double windowSec = (windowEnd - windowStart).TotalSeconds;

                // Random start within the first half of the window
                double startOffsetSec = rnd.NextDouble() * Math.Max(0, windowSec * 0.5);

                // Random length, at least 30 seconds
                double maxLengthSec = Math.Max(30.0, windowSec - startOffsetSec);
                double lengthSec = Math.Max(30.0, rnd.NextDouble() * maxLengthSec);

                DateTime recStart = windowStart.AddSeconds(startOffsetSec);
                DateTime recEnd = recStart.AddSeconds(lengthSec);

                // Clamp end within the window
                if (recEnd > windowEnd)
                {
                    // In such a 30-second window, an offset of 10 seconds with a 30-second length
                    // ends 40 seconds in. recEnd is cut back to windowEnd, so the recording lasts
                    // 20 seconds.
                    recEnd = windowEnd;
                }

                // Last one – instant recording, ends exactly at now
                if (i == 99999)
                {
                    // The final recording always reaches the present, whatever the clamp above
                    // did.
                    recEnd = now;
                }

                // Both tracks share the recording's range, stored as OLE Automation date doubles.
                double fromOADate = recStart.ToOADate();
                double toOADate = recEnd.ToOADate();

                // Ids start at 1, and ChannelId equals the id, so each recording has its own
                // channel. The 0000 format pads to at least four digits, so the last id is
                // REC_100000.
                int id = i + 1;

                recordings.Add(new RecordingData
                {
                    Id = $"REC_{id:0000}",
                    ChannelId = id,
                    StreamType = EStream.Mainstream,
                    DateFrom = fromOADate,
                    DateUntil = toOADate,
                    Tracks = new List<TrackData>(2)
                    {
                        new TrackData
                        {
                            Type = TrackDataType.Video,
                            DateFrom = fromOADate,
                            DateUntil = toOADate
                        },
                        new TrackData
                        {
                            Type = TrackDataType.Audio,
                            DateFrom = fromOADate,
                            DateUntil = toOADate
                        }
                    }
                });
            }

            return recordings;
        }

        /// <summary>
        /// Emits at most 10 events: a MotionStarted and a MotionEnded for each 24-hour step, so at
        /// most five steps are visited. For example, a 3-day range gives steps at 0, 24, 48 and 72
        /// hours and 8 events. When start is after end, no step runs and onChunk is never called.
        /// </summary>
        public static async Task GetTestEvents(
            DateTime startPointUtc,
            DateTime endPointUtc,
            Action<DateTime, IReadOnlyList<DomainEvent>> onChunk,
            bool backward,
            CancellationToken ct)
        {
            const int EVENTS_TO_PRODUCE = 10;
            const int ChunkSize = 1;

            TimeSpan Step = TimeSpan.FromHours(24);            // 24h between "events"
            TimeSpan Delay = TimeSpan.FromMilliseconds(1);     // artificial production delay
            TimeSpan MotionDuration = TimeSpan.FromSeconds(5); // Motion started -> Motion ended

            var buffer = new List<DomainEvent>(capacity: 1);

            if (!backward)
            {
                // FORWARD SCAN

                int produced = 0;

                for (DateTime t = startPointUtc; t <= endPointUtc && produced < EVENTS_TO_PRODUCE; t = t.Add(Step))
                {
                    ct.ThrowIfCancellationRequested();

                    // Motion events
                    DateTime motionStarted = Clamp(t, startPointUtc, endPointUtc);
                    // Clamping keeps every event inside the range. A step less than 5 seconds
                    // before endPointUtc gets its MotionEnded at endPointUtc itself.
                    DateTime motionEnded = Clamp(t.Add(MotionDuration), startPointUtc, endPointUtc);

                    if (produced < EVENTS_TO_PRODUCE)
                    {
                        buffer.Add(CreateEvent(EventType.MotionStarted, motionStarted));
                        produced++;
                    }

                    if (produced < EVENTS_TO_PRODUCE)
                    {
                        buffer.Add(CreateEvent(EventType.MotionEnded, motionEnded));
                        produced++;
                    }

                    // Flush chunk once per loop (i.e. we are "at" t)
                    if (buffer.Count >= ChunkSize)
                    {
                        // With ChunkSize 1, every step flushes. Each onChunk call carries that
                        // step's events and reports the time of the last one.
                        Flush(buffer[buffer.Count - 1].TimeUtc);
                    }

                    if (t < endPointUtc)
                    {
                        // There is no pause after a step that lands on endPointUtc. Task.Delay
                        // throws when ct is cancelled, which ends the scan early.
                        await Task.Delay(Delay, ct).ConfigureAwait(false);
                    }
                }

                // Close final chunk
                if (buffer.Count > 0)
                {
                    Flush(buffer[buffer.Count - 1].TimeUtc);
                }
            }
            else
            {
                // BACKWARD SCAN: from endPointUtc down to startPointUtc

                int produced = 0;

                // Start from the top boundary and walk downwards
                for (DateTime t = endPointUtc; t >= startPointUtc && produced < EVENTS_TO_PRODUCE; t = t.Subtract(Step))
                {
                    ct.ThrowIfCancellationRequested();

                    // Motion events for this "step"
                    DateTime motionStarted = Clamp(t, startPointUtc, endPointUtc);
                    // The first backward step is at endPointUtc, so its MotionEnded is clamped
                    // there and both of its events share that time. Each chunk reports its
                    // MotionStarted time, the earlier of the pair.
                    DateTime motionEnded = Clamp(t.Add(MotionDuration), startPointUtc, endPointUtc);

                    // In backward mode the "later" event (MotionEnded)
                    // is sent before the "earlier" one (MotionStarted)
                    if (produced < EVENTS_TO_PRODUCE)
                    {
                        buffer.Add(CreateEvent(EventType.MotionEnded, motionEnded));
                        produced++;
                    }

                    if (produced < EVENTS_TO_PRODUCE)
                    {
                        buffer.Add(CreateEvent(EventType.MotionStarted, motionStarted));
                        produced++;
                    }

                    // Flush every time buffer reaches ChunkSize
                    if (buffer.Count >= ChunkSize)
                    {
                        Flush(buffer[buffer.Count - 1].TimeUtc);
                    }

                    if (t > startPointUtc)
                    {
                        await Task.Delay(Delay, ct).ConfigureAwait(false);
                    }
                }

                if (buffer.Count > 0)
                {
                    // For backward search the reached point is the earliest slot
                    Flush(buffer[buffer.Count - 1].TimeUtc);
                }
            }

            // ===== Local helpers =====

            DomainEvent CreateEvent(EventType type, DateTime timeUtc)
            {
                // Every event carries the same fixed tokens and StartStateEvent false; only type
                // and time vary.
                return new DomainEvent
                {
                    EventType = type,
                    TimeUtc = timeUtc,
                    VideoSourceToken = "VideoSource_286_Mainstream",
                    RecordingToken = "0000011E-0001-0000-DD35-8C41907AE640",
                    TrackToken = "0000011E-0001-0000-DD35-8C41907AE640_Video",
                    StartStateEvent = false
                };
            }

            void Flush(DateTime reachedEndPointUtc)
            {
                if (buffer.Count == 0)
                {
                    return;
                }

                // Copying before Clear keeps the array handed to onChunk intact while the buffer
                // is reused for the next step.
                var chunk = buffer.ToArray();
                buffer.Clear();

                onChunk(reachedEndPointUtc, chunk);
            }

            DateTime Clamp(DateTime t, DateTime min, DateTime max)
            {
                if (t < min)
                {
                    return min;
                }
                if (t > max)
                {
                    return max;
                }
                return t;
            }
        }
    }
}
