/*
 * Runs event searches as background sessions. FindEvents creates a session under a new token,
 * registers that token as an event search and starts it. GetEventSearchResultsAsync drains what
 * the session has produced, and EndSearch or the periodic cleanup removes, unregisters and
 * disposes it. Each session waits for one of the manager's shared semaphore slots, streams events
 * from the server context into an in-memory channel and then marks itself Completed. The
 * dictionary and the registry move together: a token is unregistered whenever its session leaves
 * the dictionary.
 */
namespace OnvifServer
{
    using System.Threading;
    using OnvifServer.Search;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Threading.Channels;
    using System.Threading.Tasks;

    /// <summary>
    /// Runs event searches as sessions keyed by a random token, in the same way as
    /// RecordingSearchManager: the events of the time range come from the server context in
    /// chunks, and clients poll for batches until EndSearch or the keep-alive lapses.
    /// </summary>
    internal sealed class EventSearchManager : IDisposable
    {
        private static readonly TimeSpan MinKeepAlive = TimeSpan.FromSeconds(10);
        /// <summary>
        /// How often the timer scans for expired sessions, so an expired session can remain for up
        /// to about this long.
        /// </summary>
        private static readonly TimeSpan CleanupPeriod = TimeSpan.FromSeconds(10);

        private readonly OnvifServerContext _serverContext;
        private readonly SearchSessionRegistry _registry;
        /// <summary>
        /// Shared by all sessions and caps how many searches run against the server context at
        /// once; further sessions wait inside their own task.
        /// </summary>
        private readonly SemaphoreSlim _searchSlots;
        private readonly ConcurrentDictionary<string, SearchSession> _sessions =
            new ConcurrentDictionary<string, SearchSession>(StringComparer.Ordinal);
        private readonly Timer _cleanupTimer;

        public EventSearchManager(OnvifServerContext serverContext, SearchSessionRegistry registry, int maxConcurrentSearches)
        {
            _serverContext = serverContext ?? throw new ArgumentNullException(nameof(serverContext));
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
            // Zero or negative limits become 1, because SemaphoreSlim needs a positive maximum
            // count.
            maxConcurrentSearches = maxConcurrentSearches <= 0 ? 1 : maxConcurrentSearches;
            _searchSlots = new SemaphoreSlim(maxConcurrentSearches, maxConcurrentSearches);
            // The callback runs on thread-pool threads concurrently with requests, which is why
            // every removal goes through TryRemove.
            _cleanupTimer = new Timer(_ => CleanupExpiredSessions(), null, CleanupPeriod, CleanupPeriod);
        }

        public void Dispose()
        {
            // Stopped first so no new cleanup pass starts while the sessions are being torn down.
            _cleanupTimer.Dispose();
            _searchSlots.Dispose();
            foreach (var pair in _sessions)
            {
                _registry.Unregister(pair.Key);
                pair.Value.Dispose();
            }
            _sessions.Clear();
        }

        public FindEventsResponse FindEvents(FindEventsRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            // A GUID written as 32 hex digits without dashes; a TryAdd collision is still handled
            // below.
            string token = Guid.NewGuid().ToString("N");
            var session = new SearchSession(_serverContext, _searchSlots, NormalizeKeepAlive(request.KeepAliveTime),
                request.MaxMatches, request.StartPointUtc, request.EndPointUtc);
            if (!_sessions.TryAdd(token, session))
            {
                session.Dispose();
                throw new InvalidOperationException("Failed to create search session.");
            }
            // Registered before starting, so that if StartSearch throws, the catch can undo both
            // the dictionary entry and the registration.
            _registry.Register(token, SearchTokenKind.Event);

            try
            {
                session.StartSearch();
            }
            catch
            {
                // Rolls back the entry and the registration so a failed start leaves no orphaned
                // token, then rethrows the original exception.
                if (_sessions.TryRemove(token, out var removed))
                    removed.Dispose();
                _registry.Unregister(token);
                throw;
            }

            return new FindEventsResponse { SearchToken = token };
        }

        public SearchState GetSearchState(string searchToken)
        {
            // ConcurrentDictionary rejects null keys, so a null token is looked up as the empty
            // string, which matches no session and yields Unknown.
            if (!_sessions.TryGetValue(searchToken ?? string.Empty, out var session))
                return SearchState.Unknown;

            // Polling the state counts as activity and extends the keep-alive.
            session.Touch();
            return session.State;
        }

        public async Task<GetEventSearchResultsResponse> GetEventSearchResultsAsync(GetEventSearchResultsRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            if (string.IsNullOrWhiteSpace(request.SearchToken))
                throw new ArgumentException("SearchToken is required.", nameof(request));

            // An unknown, ended or expired token gives an empty event list with state Unknown
            // instead of an error.
            if (!_sessions.TryGetValue(request.SearchToken, out var session))
                return new GetEventSearchResultsResponse { SearchState = SearchState.Unknown };

            session.Touch();
            // Negative limits and waits are clamped to zero, and zero means no limit for the
            // counts and no waiting; e.g. MinResults -3, MaxResults 0, WaitTime -1s returns
            // everything already queued at once.
            var batch = await session.DequeueBlockingAsync(
                Math.Max(request.MinResults, 0),
                request.MaxResults <= 0 ? 0 : request.MaxResults,
                request.WaitTime <= TimeSpan.Zero ? TimeSpan.Zero : request.WaitTime).ConfigureAwait(false);

            return new GetEventSearchResultsResponse
            {
                Events = batch,
                SearchState = session.State,
            };
        }

        public EndSearchResult EndSearch(EndSearchRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            if (string.IsNullOrWhiteSpace(request.SearchToken))
                throw new ArgumentException("SearchToken is required.", nameof(request));

            // Ending an unknown or already ended token is not an error; EndPoint is the current
            // time either way.
            if (_sessions.TryRemove(request.SearchToken, out var session))
            {
                _registry.Unregister(request.SearchToken);
                session.Dispose();
            }

            return new EndSearchResult { EndPoint = DateTime.UtcNow };
        }

        private void CleanupExpiredSessions()
        {
            var now = DateTime.UtcNow;
            // Enumerating while removing is allowed on ConcurrentDictionary; TryRemove ensures
            // that a session a concurrent EndSearch already removed is not disposed twice here.
            foreach (var pair in _sessions)
            {
                if (!pair.Value.IsExpired(now))
                    continue;

                if (_sessions.TryRemove(pair.Key, out var removed))
                {
                    _registry.Unregister(pair.Key);
                    removed.Dispose();
                }
            }
        }

        /// <summary>
        /// Zero, negative or short keep-alives become MinKeepAlive; e.g. 3s becomes 10s and 60s
        /// stays 60s.
        /// </summary>
        private static TimeSpan NormalizeKeepAlive(TimeSpan keepAlive)
        {
            if (keepAlive <= TimeSpan.Zero)
                return MinKeepAlive;
            return keepAlive < MinKeepAlive ? MinKeepAlive : keepAlive;
        }

        /// <summary>
        /// One search: waits for a shared slot, reads the events of the range chunk by chunk into
        /// an unbounded channel (at most MaxMatches when that is positive), then completes it. An
        /// end point before the start point searches backwards in time.
        /// </summary>
        private sealed class SearchSession : IDisposable
        {
            private readonly OnvifServerContext _serverContext;
            private readonly SemaphoreSlim _searchSlots;
            /// <summary>
            /// Unbounded, so TryWrite from the search callback succeeds unless Dispose has
            /// completed the writer.
            /// </summary>
            private readonly Channel<DomainEvent> _channel;
            /// <summary>
            /// Cancelled by Dispose and on reaching MaxMatches; it stops both the slot wait and the
            /// context search and is linked into each dequeue's wait.
            /// </summary>
            private readonly CancellationTokenSource _cts = new CancellationTokenSource();
            /// <summary>
            /// Guards _expiresUtc and _runTask, which timer and request threads reach concurrently.
            /// </summary>
            private readonly object _sync = new object();
            private readonly int _maxMatches;
            private readonly TimeSpan _keepAlive;
            private readonly DateTime _startPointUtc;
            private readonly DateTime _endPointUtc;
            private DateTime _expiresUtc;
            private Task _runTask;
            /// <summary>
            /// Volatile because the search task writes it while request threads read it without the
            /// lock; it keeps its default value until a slot is acquired.
            /// </summary>
            private volatile SearchState _state;

            public SearchSession(OnvifServerContext serverContext, SemaphoreSlim searchSlots, TimeSpan keepAlive, int maxMatches, DateTime startPointUtc, DateTime endPointUtc)
            {
                _serverContext = serverContext;
                _searchSlots = searchSlots;
                _keepAlive = keepAlive;
                _maxMatches = maxMatches;
                _startPointUtc = startPointUtc;
                _endPointUtc = endPointUtc;
                _channel = Channel.CreateUnbounded<DomainEvent>();
                // Sets the first expiry, so a session that is never polled still expires one
                // keep-alive after creation.
                Touch();
            }

            public SearchState State { get { return _state; } }

            public void Touch()
            {
                lock (_sync)
                    _expiresUtc = DateTime.UtcNow.Add(_keepAlive);
            }

            public bool IsExpired(DateTime nowUtc)
            {
                lock (_sync)
                    return nowUtc >= _expiresUtc;
            }

            public void StartSearch()
            {
                lock (_sync)
                {
                    if (_runTask != null)
                        return;
                    // Task.Run returns at once, so FindEvents replies with the token before a slot
                    // is free or any event is found.
                    _runTask = Task.Run(RunSearchAsync);
                }
            }

            private async Task RunSearchAsync()
            {
                bool acquired = false;
                try
                {
                    await _searchSlots.WaitAsync(_cts.Token).ConfigureAwait(false);
                    acquired = true;
                    _state = SearchState.Searching;

                    // An end before the start means a backward search: the context gets the range
                    // in ascending order plus the backward flag; e.g. start 12:00, end 10:00 asks
                    // for 10:00 to 12:00 backward.
                    bool backward = _endPointUtc < _startPointUtc;
                    int written = 0;
                    await _serverContext.SearchEventsAsync(
                        null,
                        backward ? _endPointUtc : _startPointUtc,
                        backward ? _startPointUtc : _endPointUtc,
                        backward,
                        (chunkTime, events) =>
                        {
                            foreach (var e in events)
                            {
                                // Once MaxMatches events are written, the search is cancelled and
                                // the rest of the chunk is dropped; e.g. MaxMatches 5 with chunks
                                // of 3 and 4 events writes 3, then 2, then cancels.
                                if (_maxMatches > 0 && written >= _maxMatches)
                                {
                                    _cts.Cancel();
                                    return;
                                }
                                if (_channel.Writer.TryWrite(e))
                                    written++;
                            }
                        },
                        _cts.Token).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Runs on success, cancellation or any other failure, so the session ends
                    // Completed with its channel closed, which lets blocked readers return.
                    _state = SearchState.Completed;
                    _channel.Writer.TryComplete();
                    // Releases only a slot actually taken, since cancellation during WaitAsync
                    // leaves none to give back.
                    if (acquired)
                        _searchSlots.Release();
                }
            }

            /// <summary>
            /// Returns once MaxResults are collected, MinResults are reached, or with both limits
            /// zero once any event is present; otherwise waits until WaitTime passes, the channel
            /// completes or the session is cancelled, and returns what it has. E.g. Min 5, Max 10,
            /// wait 2s with 3 queued: takes 3, waits, and returns those 3 after 2s if no more
            /// arrive.
            /// </summary>
            public async Task<List<DomainEvent>> DequeueBlockingAsync(int minResults, int maxResults, TimeSpan waitTime)
            {
                var result = new List<DomainEvent>();
                // Linked to the session token, so Dispose or the MaxMatches cancellation also ends
                // the wait.
                using (var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(_cts.Token))
                {
                    if (waitTime > TimeSpan.Zero)
                        timeoutCts.CancelAfter(waitTime);

                    while (true)
                    {
                        while ((maxResults <= 0 || result.Count < maxResults) && _channel.Reader.TryRead(out var e))
                            result.Add(e);

                        if ((maxResults > 0 && result.Count >= maxResults) || (minResults > 0 && result.Count >= minResults)
                            || (minResults == 0 && maxResults == 0 && result.Count > 0) || waitTime <= TimeSpan.Zero)
                            return result;

                        try
                        {
                            // False means the channel is completed and empty, so no more events
                            // will come.
                            if (!await _channel.Reader.WaitToReadAsync(timeoutCts.Token).ConfigureAwait(false))
                                return result;
                        }
                        catch (OperationCanceledException)
                        {
                            return result;
                        }
                    }
                }
            }

            public void Dispose()
            {
                // Cancelling stops the search task, whose finally still releases its slot;
                // completing the writer wakes any waiting reader.
                _cts.Cancel();
                _channel.Writer.TryComplete();
                _cts.Dispose();
            }
        }

        internal sealed class FindEventsRequest
        {
            public TimeSpan KeepAliveTime { get; set; }
            public int MaxMatches { get; set; }
            public DateTime StartPointUtc { get; set; }
            public DateTime EndPointUtc { get; set; }
        }

        internal sealed class FindEventsResponse
        {
            public string SearchToken { get; set; }
        }

        internal sealed class GetEventSearchResultsRequest
        {
            public string SearchToken { get; set; }
            public int MaxResults { get; set; }
            public int MinResults { get; set; }
            public TimeSpan WaitTime { get; set; }
        }

        internal sealed class GetEventSearchResultsResponse
        {
            /// <summary>
            /// Initialized to an empty list, so a response for an unknown token carries no events
            /// rather than null.
            /// </summary>
            public List<DomainEvent> Events { get; set; } = new List<DomainEvent>();
            public SearchState SearchState { get; set; }
        }

        internal sealed class EndSearchRequest
        {
            public string SearchToken { get; set; }
        }

        internal sealed class EndSearchResult
        {
            public DateTime EndPoint { get; set; }
        }
    }
}
