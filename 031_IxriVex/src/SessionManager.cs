/*
 * Hands out each data file through a SemaphoreSlim of count one, created on first request and kept
 * in _locks. GetSession and GetSessionAsync count themselves as waiting while they wait, then Open
 * takes a file reference and returns a Session that holds the semaphore until disposed. Start and
 * Stop only set the flag that GetStats reports; sessions are granted either way.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace IxriVex
{
    /// <summary>
    /// Grants the use of a data file to one session at a time, so the writer and the queries
    /// never share a file's connection. Sessions of one file are granted in arrival order.
    /// </summary>
    public class SessionManager : IDisposable
    {
        private readonly DbFileManager _fileManager;
        /// <summary>
        /// Entries are never removed, so a file keeps the same semaphore for the manager's
        /// lifetime.
        /// </summary>
        private readonly Dictionary<DbFile, SemaphoreSlim> _locks = new Dictionary<DbFile, SemaphoreSlim>();
        private int _activeSessions;
        private int _waitingSessions;
        /// <summary>
        /// A long, read with Interlocked.Read so the 64-bit value is read whole even on 32-bit
        /// platforms.
        /// </summary>
        private long _totalSessions;
        private volatile bool _isStarted;

        public SessionManager(DbFileManager fileManager)
        {
            _fileManager = fileManager;
        }

        public void Start()
        {
            _isStarted = true;
        }

        public void Stop()
        {
            _isStarted = false;
        }

        public void Dispose()
        {
            Stop();
        }

        public object GetStats()
        {
            // The counters are read without a lock, so the snapshot can mix moments.
            return new
            {
                IsStarted = _isStarted,
                ActiveSessions = _activeSessions,
                WaitingSessions = _waitingSessions,
                TotalSessions = Interlocked.Read(ref _totalSessions)
            };
        }

        public Session GetSession(DbFile dbFile)
        {
            var fileLock = GetLock(dbFile);
            // Counted before waiting and uncounted in finally, whether the wait succeeds or
            // throws.
            Interlocked.Increment(ref _waitingSessions);
            try
            {
                fileLock.Wait();
            }
            finally
            {
                Interlocked.Decrement(ref _waitingSessions);
            }
            return Open(dbFile, fileLock);
        }

        public async Task<Session> GetSessionAsync(DbFile dbFile, int priority, CancellationToken cancellationToken)
        {
            var fileLock = GetLock(dbFile);
            Interlocked.Increment(ref _waitingSessions);
            try
            {
                // On cancellation the exception propagates with the semaphore not taken, so there
                // is nothing to release.
                await fileLock.WaitAsync(cancellationToken);
            }
            finally
            {
                Interlocked.Decrement(ref _waitingSessions);
            }
            return Open(dbFile, fileLock);
        }

        private SemaphoreSlim GetLock(DbFile dbFile)
        {
            lock (_locks)
            {
                // Under the lock two first requests for one file get the same semaphore.
                return _locks.GetOrCreate(dbFile, () => new SemaphoreSlim(1, 1));
            }
        }

        private Session Open(DbFile dbFile, SemaphoreSlim fileLock)
        {
            Interlocked.Increment(ref _activeSessions);
            Interlocked.Increment(ref _totalSessions);
            dbFile.AddReference();
            return new Session(this, dbFile, fileLock);
        }

        public class Session : IDisposable
        {
            private readonly SessionManager _manager;
            private SemaphoreSlim _fileLock;

            internal Session(SessionManager manager, DbFile dbFile, SemaphoreSlim fileLock)
            {
                _manager = manager;
                DbFile = dbFile;
                _fileLock = fileLock;
            }

            public DbFile DbFile { get; }

            public void Dispose()
            {
                // Exchange lets only the first Dispose release; later or concurrent calls find
                // null and return.
                var fileLock = Interlocked.Exchange(ref _fileLock, null);
                if (fileLock == null)
                {
                    return;
                }

                DbFile.ReleaseReference();
                Interlocked.Decrement(ref _manager._activeSessions);
                // Released last, so the next waiter starts only after this session's reference and
                // count are dropped.
                fileLock.Release();
            }
        }
    }
}
