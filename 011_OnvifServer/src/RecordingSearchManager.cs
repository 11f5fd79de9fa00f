/*
 * Runs recording searches as sessions identified by random tokens. FindRecordings stores a new
 * SearchSession, registers its token and starts a background run. That run waits for one of a
 * limited number of search slots, loads recordings from the server context, trims them to
 * MaxMatches and writes them into a channel. Polling calls refresh the session's expiry and drain
 * the channel by minimum, maximum and wait time. EndSearch, the cleanup timer or Dispose
 * unregisters a session and disposes it, which cancels any search or wait still running.
 */
namespace OnvifServer
{
    using System.Threading;
    using OnvifServer.Search;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Channels;
    using System.Threading.Tasks;


    internal sealed class RecordingSearchManager : IDisposable
    {
        /// <summary>
        /// Lower bound for a session's keep-alive; requests asking for less, zero or a negative
        /// value get 10 seconds.
        /// </summary>
        private static readonly TimeSpan MinKeepAlive = TimeSpan.FromSeconds(10);
        /// <summary>
        /// Cleanup runs every 10 seconds, so an idle session can outlive its keep-alive by up to
        /// one period.
        /// </summary>
        private static readonly TimeSpan CleanupPeriod = TimeSpan.FromSeconds(10);

        private readonly OnvifServerContext _serverContext;
        private readonly SearchSessionRegistry _registry;
        /// <summary>
        /// Shared by all sessions; it caps how many background searches query the server context at
        /// once.
        /// </summary>
        private readonly SemaphoreSlim _searchSlots;
        /// <summary>
        /// Accessed from request threads and the timer thread, hence the concurrent map. Keys
        /// compare ordinally, so tokens match case-sensitively.
        /// </summary>
        private readonly ConcurrentDictionary<string, SearchSession> _sessions =
            new ConcurrentDictionary<string, SearchSession>(StringComparer.Ordinal);
        private readonly Timer _cleanupTimer;

        public RecordingSearchManager(OnvifServerContext serverContext, SearchSessionRegistry registry, int maxConcurrentSearches)
        {
            _serverContext = serverContext ?? throw new ArgumentNullException(nameof(serverContext));
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
            // SemaphoreSlim needs a maximum count above zero, so a zero or negative limit falls
            // back to one search at a time.
            maxConcurrentSearches = maxConcurrentSearches <= 0 ? 1 : maxConcurrentSearches;
            _searchSlots = new SemaphoreSlim(maxConcurrentSearches, maxConcurrentSearches);
            // The first tick comes one period after construction; callbacks run on thread-pool
            // threads alongside requests.
            _cleanupTimer = new Timer(_ => CleanupExpiredSessions(), null, CleanupPeriod, CleanupPeriod);
        }

        public void Dispose()
        {
            // Timer and semaphore are disposed first, then each remaining session is unregistered
            // and disposed, which cancels its search.
            _cleanupTimer.Dispose();
            _searchSlots.Dispose();
            foreach (var pair in _sessions)
            {
                _registry.Unregister(pair.Key);
                pair.Value.Dispose();
            }
            _sessions.Clear();
        }

        public FindRecordingsResponse FindRecordings(FindRecordingsRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            // The "N" format gives 32 hex digits without hyphens.
            string token = Guid.NewGuid().ToString("N");
            var keepAliveTime = NormalizeKeepAlive(request.KeepAliveTime);
            var session = new SearchSession(_serverContext, _searchSlots, keepAliveTime, request.MaxMatches);

            // A failed add leaves the new session unused, so it is disposed to release its
            // cancellation source.
            if (!_sessions.TryAdd(token, session))
            {
                session.Dispose();
                throw new InvalidOperationException("Failed to create search session.");
            }

            // Registration happens before the run starts; the catch below undoes both the map
            // entry and the registration if starting fails.
            _registry.Register(token, SearchTokenKind.Recording);

            try
            {
                // StartSearch only schedules the run on the thread pool. Failures inside the
                // search itself never reach this catch, and that run still ends in Completed.
                session.StartSearch();
            }
            catch
            {
                if (_sessions.TryRemove(token, out var removed))
                    removed.Dispose();
                _registry.Unregister(token);
                throw;
            }

            return new FindRecordingsResponse { SearchToken = token };
        }

        public SearchState GetSearchState(string searchToken)
        {
            // A null token becomes an empty string because ConcurrentDictionary rejects null keys;
            // an unknown token yields Unknown without throwing.
            if (!_sessions.TryGetValue(searchToken ?? string.Empty, out var session))
                return SearchState.Unknown;

            // Each state query pushes the session's expiry forward by its keep-alive.
            session.Touch();
            // Until the run acquires a slot, State holds the default SearchState value; it then
            // becomes Searching and finally Completed.
            return session.State;
        }

        public async Task<GetRecordingSearchResultsResponse> GetRecordingSearchResultsAsync(GetRecordingSearchResultsRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            if (string.IsNullOrWhiteSpace(request.SearchToken))
                throw new ArgumentException("SearchToken is required.", nameof(request));

            if (!_sessions.TryGetValue(request.SearchToken, out var session))
            {
                // An unknown or already ended token gets Unknown, with the empty Recordings list
                // from the response's initializer.
                return new GetRecordingSearchResultsResponse
                {
                    SearchState = SearchState.Unknown,
                };
            }

            // Touching before the wait measures expiry from the start of this call.
            session.Touch();

            // Arguments are normalized: a negative MinResults becomes 0, and a MaxResults of 0 or
            // less means no cap. A non-positive WaitTime means return after one drain without
            // waiting.
            var batch = await session.DequeueBlockingAsync(
                Math.Max(request.MinResults, 0),
                request.MaxResults <= 0 ? 0 : request.MaxResults,
                request.WaitTime <= TimeSpan.Zero ? TimeSpan.Zero : request.WaitTime).ConfigureAwait(false);

            // State is read after the dequeue, so a call that emptied a finished search reports
            // Completed along with its last items.
            return new GetRecordingSearchResultsResponse
            {
                Recordings = batch,
                SearchState = session.State,
            };
        }

        public EndSearchResult EndSearch(EndSearchRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            if (string.IsNullOrWhiteSpace(request.SearchToken))
                throw new ArgumentException("SearchToken is required.", nameof(request));

            // Ending is idempotent: an unknown or already removed token skips removal and still
            // returns the current UTC time.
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
            // Enumerating a ConcurrentDictionary while removing from it is allowed. TryRemove lets
            // only one of cleanup and EndSearch dispose a given session.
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

        private static TimeSpan NormalizeKeepAlive(TimeSpan keepAlive)
        {
            // Examples: 0 s or -5 s become 10 s, 3 s becomes 10 s, and 60 s stays 60 s.
            if (keepAlive <= TimeSpan.Zero)
                return MinKeepAlive;
            return keepAlive < MinKeepAlive ? MinKeepAlive : keepAlive;
        }

        /// <summary>
        /// Owns one search: a background run writing recordings into a channel, any number of
        /// readers draining it, and the expiry time that cleanup checks.
        /// </summary>
        private sealed class SearchSession : IDisposable
        {
            private readonly OnvifServerContext _serverContext;
            private readonly SemaphoreSlim _searchSlots;
            private readonly Channel<RecordingData> _channel;
            private readonly CancellationTokenSource _cts = new CancellationTokenSource();
            /// <summary>
            /// Guards _expiresUtc and _runTask. _state is volatile instead, so State can be read
            /// without the lock.
            /// </summary>
            private readonly object _sync = new object();
            private readonly int _maxMatches;
            private readonly TimeSpan _keepAlive;
            private DateTime _expiresUtc;
            public SearchState State { get { return _state; } }
            private Task _runTask;
            private volatile SearchState _state;

            public SearchSession(OnvifServerContext serverContext, SemaphoreSlim searchSlots, TimeSpan keepAlive, int maxMatches)
            {
                _serverContext = serverContext ?? throw new ArgumentNullException(nameof(serverContext));
                _searchSlots = searchSlots ?? throw new ArgumentNullException(nameof(searchSlots));
                _keepAlive = keepAlive;
                _maxMatches = maxMatches;
                // Unbounded, so writes never wait for readers. Multiple readers are allowed
                // because concurrent result requests on one token may read at once.
                _channel = Channel.CreateUnbounded<RecordingData>(new UnboundedChannelOptions
                {
                    SingleWriter = false,
                    SingleReader = false,
                });
                // Sets the initial expiry, so a session that is never polled still expires after
                // its keep-alive.
                Touch();
            }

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
                    // Repeated calls are ignored, so at most one run exists per session.
                    if (_runTask != null)
                        return;
                    _runTask = Task.Run(RunSearchAsync);
                }
            }

            private async Task RunSearchAsync()
            {
                bool acquired = false;
                try
                {
                    // Waiting for a slot is cancellable, so disposing a session queued behind
                    // other searches ends it without querying the server.
                    await _searchSlots.WaitAsync(_cts.Token).ConfigureAwait(false);
                    // acquired records whether a slot was actually taken, so finally releases only
                    // a slot this run holds.
                    acquired = true;
                    _state = SearchState.Searching;
                    // A null result is treated as no recordings.
                    var recordings = await _serverContext.GetRecordingsFromServerAsync(_cts.Token).ConfigureAwait(false) ?? new List<RecordingData>();

                    // MaxMatches of zero or less means no limit; for example, 50 recordings with
                    // MaxMatches 20 keep the first 20.
                    if (_maxMatches > 0 && recordings.Count > _maxMatches)
                        recordings = recordings.Take(_maxMatches).ToList();

                    foreach (var recording in recordings)
                    {
                        _cts.Token.ThrowIfCancellationRequested();
                        await _channel.Writer.WriteAsync(recording, _cts.Token).ConfigureAwait(false);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Whether the run finished, was cancelled or failed, state becomes Completed
                    // and the writer is completed. Readers then stop waiting once the channel is
                    // empty.
                    _state = SearchState.Completed;
                    _channel.Writer.TryComplete();
                    if (acquired)
                        _searchSlots.Release();
                }
            }

            /// <summary>
            /// Collects up to maxResults items and returns as soon as ShouldReturn is satisfied. It
            /// also returns after one drain when waitTime is zero, when the channel is completed
            /// and empty, or when waitTime elapses or the session is disposed. Example: min 5, max
            /// 10, wait 2 s with 3 items queued returns once two more arrive, or returns the 3
            /// after 2 s.
            /// </summary>
            public async Task<List<RecordingData>> DequeueBlockingAsync(int minResults, int maxResults, TimeSpan waitTime)
            {
                var result = new List<RecordingData>();
                // Linked to the session token, so disposing the session also ends the wait.
                using (var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(_cts.Token))
                {
                    if (waitTime > TimeSpan.Zero)
                        timeoutCts.CancelAfter(waitTime);

                    while (true)
                    {
                        Drain(result, maxResults);

                        if (ShouldReturn(result.Count, minResults, maxResults))
                            return result;

                        if (waitTime <= TimeSpan.Zero)
                            return result;

                        try
                        {
                            // WaitToReadAsync returns false only after the writer is completed and
                            // every item is read, which ends the loop with what was gathered.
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

            private void Drain(List<RecordingData> batch, int maxResults)
            {
                // A maxResults of zero or less reads everything currently buffered.
                while (maxResults <= 0 || batch.Count < maxResults)
                {
                    if (!_channel.Reader.TryRead(out var recording))
                        return;
                    batch.Add(recording);
                }
            }

            /// <summary>
            /// Example: min 0 and max 10 with 3 items gives false, so the caller keeps waiting for
            /// 10 items, completion or timeout. With min 0 and max 0, the first item is enough to
            /// return.
            /// </summary>
            private static bool ShouldReturn(int count, int minResults, int maxResults)
            {
                if (maxResults > 0 && count >= maxResults)
                    return true;
                if (minResults > 0 && count >= minResults)
                    return true;
                if (minResults == 0 && maxResults == 0 && count > 0)
                    return true;
                return false;
            }

            public void Dispose()
            {
                // Cancels first so the run and any waiting readers stop, then completes the writer
                // so readers see the end of data.
                _cts.Cancel();
                _channel.Writer.TryComplete();
                _cts.Dispose();
            }
        }

        internal sealed class FindRecordingsRequest
        {
            public TimeSpan KeepAliveTime { get; set; }
            /// <summary>
            /// Zero or less means no cap on the recordings delivered.
            /// </summary>
            public int MaxMatches { get; set; }
        }

        internal sealed class FindRecordingsResponse
        {
            public string SearchToken { get; set; }
        }

        internal sealed class GetRecordingSearchResultsRequest
        {
            public string SearchToken { get; set; }
            public int MaxResults { get; set; }
            public int MinResults { get; set; }
            public TimeSpan WaitTime { get; set; }
        }

        internal sealed class GetRecordingSearchResultsResponse
        {
            public List<RecordingData> Recordings { get; set; } = new List<RecordingData>();
            public SearchState SearchState { get; set; }
        }

        internal sealed class EndSearchRequest
        {
            public string SearchToken { get; set; }
        }

        internal sealed class EndSearchResult
        {
            /// <summary>
            /// Set to the UTC time at which EndSearch was called.
            /// </summary>
            public DateTime EndPoint { get; set; }
        }
    }
}
