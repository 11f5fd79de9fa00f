/*
 * Turns the folder's index into DbFile objects and serves writers and readers from that state
 * until Stop. Start saves Ok entries whose file is gone from disk as Missing, and adds only Ok
 * files to a fresh DbIntervals. GetOrCreateFileAsync reuses the newest writable file of a time's
 * interval or saves and registers a new entry. DbFile calls back into SaveIndex and OnFileError to
 * persist its entry. _lock guards the shared state, and a null _index means not started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IxriVex.IndexDb;
using NLog;

namespace IxriVex
{
    /// <summary>
    /// Keeps the folder's data files: one DuckDB file per time interval, listed in the folder's
    /// index. Start loads the index (creating the folder), Stop closes every file.
    /// </summary>
    public class DbFileManager
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly object _lock = new object();
        private readonly TimeSpan _interval;
        private readonly string _folder;
        private readonly List<DbFile> _files = new List<DbFile>();
        /// <summary>
        /// Only errors from a failed Start; per-file errors are built from invalid files each time
        /// GetDatabaseErrors runs.
        /// </summary>
        private readonly List<DatabaseError> _errors = new List<DatabaseError>();
        /// <summary>
        /// Null before Start, after Stop and after a failed Start.
        /// </summary>
        private IndexDatabase _index;
        private DbIntervals _intervals;
        private TimeSeriesDbConfig _config;

        public DbFileManager(TimeSpan interval, string folder)
        {
            _interval = interval;
            _folder = folder;
        }

        public event EventHandler<DbFileEventArgs> DbFileRemoved;
        public event EventHandler<DatabaseError> Error;
        public event EventHandler Initialized;

        public void SetConfig(TimeSeriesDbConfig config)
        {
            _config = config;
        }

        public void Start()
        {
            var removed = new List<DbFile>();
            lock (_lock)
            {
                // A second Start while started does nothing; after a failure _index is null again,
                // so Start can be retried.
                if (_index != null)
                {
                    return;
                }

                try
                {
                    Directory.CreateDirectory(_folder);
                    _index = new IndexDatabase(_folder);
                    _errors.Clear();

                    // Built in a local and published only after every entry loads, so a failure
                    // leaves _intervals unchanged.
                    var intervals = new DbIntervals(_interval);
                    foreach (var storedIndex in _index.Load())
                    {
                        var file = new DbFile(this, storedIndex, Path.Combine(_folder, storedIndex.FileName));
                        _files.Add(file);

                        // Saving the entry as Missing means the next Start no longer checks it, so
                        // its removal is reported once.
                        if (storedIndex.DbFileStatus == DbFileStatus.Ok && !File.Exists(file.Path))
                        {
                            storedIndex.DbFileStatus = DbFileStatus.Missing;
                            _index.Save(storedIndex);
                            removed.Add(file);
                        }

                        // Missing and Invalid files stay in _files, so GetFileByIdAsync still
                        // finds them, but only Ok files join an interval and can be handed out for
                        // writing.
                        if (storedIndex.DbFileStatus == DbFileStatus.Ok)
                        {
                            intervals.Add(file);
                        }
                    }

                    _intervals = intervals;
                }
                catch (Exception ex)
                {
                    // Disposing and nulling the index lets a later Start retry; files loaded so
                    // far are dropped, while entries already saved as Missing stay saved.
                    Logger.Error(ex);
                    _index?.Dispose();
                    _index = null;
                    _files.Clear();
                    var error = new DatabaseError(ex.Message, true);
                    _errors.Add(error);
                    Error?.Invoke(this, error);
                    return;
                }
            }

            // Events are raised after the lock is released, so handlers never run while _lock is
            // held.
            foreach (var file in removed)
            {
                DbFileRemoved?.Invoke(this, new DbFileEventArgs(file));
            }

            Logger.Info($"{_files.Count} files in {_folder}");
            Initialized?.Invoke(this, EventArgs.Empty);
        }

        public void Stop()
        {
            lock (_lock)
            {
                // Afterwards GetIndexAsync and GetOrCreateFileAsync return null and SaveIndex does
                // nothing until Start runs again.
                foreach (var file in _files)
                {
                    file.Close();
                }

                _files.Clear();
                _intervals = null;
                _index?.Dispose();
                _index = null;
            }
        }

        /// <summary>
        /// Closes the databases that no session uses; they reopen on their next use.
        /// </summary>
        public void ResetCache()
        {
            // Iterates a snapshot, so Close runs outside _lock.
            foreach (var file in GetDbFiles())
            {
                file.Close();
            }
        }

        public List<DatabaseError> GetDatabaseErrors()
        {
            lock (_lock)
            {
                var result = new List<DatabaseError>(_errors);
                result.AddRange(_files.Where(x => !x.IsValid).Select(x => new DatabaseError($"{Path.GetFileName(x.Path)}: {x.Message}", false)));
                return result;
            }
        }

        public List<DbFile> GetDbFiles()
        {
            lock (_lock)
            {
                return _files.ToList();
            }
        }

        public Task<DbFile> GetFileByIdAsync(string databaseFileId, CancellationToken cancellationToken)
        {
            lock (_lock)
            {
                // Case-insensitive id match over files of any status; null when none matches.
                return Task.FromResult(_files.FirstOrDefault(x => string.Equals(x.DatabaseFileId, databaseFileId, StringComparison.OrdinalIgnoreCase)));
            }
        }

        /// <summary>
        /// Null while the manager is not started.
        /// </summary>
        public Task<DbIntervals> GetIndexAsync(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            lock (_lock)
            {
                return Task.FromResult(_intervals);
            }
        }

        /// <summary>
        /// The intervals that can hold records starting in [minTime, maxTime), oldest first.
        /// </summary>
        public async Task<DbInterval[]> GetIntervalsAsync(DateTime? minTime, DateTime? maxTime, CancellationToken cancellationToken)
        {
            var index = await GetIndexAsync(cancellationToken);
            // Keeps intervals that overlap the range, a missing bound being open: with one-hour
            // intervals and minTime 10:00, the interval ending at 10:00 is dropped because its end
            // is not after minTime. Null when not started.
            return index?.GetIntervals()
                .Where(x => (maxTime == null || x.StartTime < maxTime.Value.AsUtc()) && (minTime == null || x.EndTime > minTime.Value.AsUtc()))
                .ToArray();
        }

        /// <summary>
        /// The file of the interval the time falls in; a new one is listed in the index when the
        /// interval has none. Null while the manager is not started.
        /// </summary>
        public Task<DbFile> GetOrCreateFileAsync(DateTime time, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            lock (_lock)
            {
                if (_intervals == null)
                {
                    return Task.FromResult<DbFile>(null);
                }

                // Rounded down to a whole multiple of the interval in UTC ticks; with one-hour
                // intervals, 10:25 gives 10:00.
                var start = _intervals.GetIntervalStart(time);
                // Only the newest file is tried; when it is not writable another file is created
                // for the same interval, so one interval can hold several files.
                var file = _intervals.GetLastFile(start);
                if (file != null && file.IsWritable)
                {
                    return Task.FromResult(file);
                }

                var storedIndex = new DbFileStoredIndex
                {
                    DatabaseFileId = Guid.NewGuid().ToString("D"),
                    StartTime = start,
                    DbFileStatus = DbFileStatus.Ok
                };
                // Interval start as yyyyMMdd'T'HHmmss, an underscore, then the id's first eight
                // characters, which in the D format are the hex digits before the first hyphen.
                storedIndex.FileName = $"{start:yyyyMMdd'T'HHmmss}_{storedIndex.DatabaseFileId.Substring(0, 8)}.duckdb";
                // Saved before the file is registered, so the index lists it even if nothing is
                // written; the DuckDB file itself is not created here.
                _index.Save(storedIndex);

                file = new DbFile(this, storedIndex, Path.Combine(_folder, storedIndex.FileName));
                _files.Add(file);
                _intervals.Add(file);
                Logger.Info($"Created {storedIndex.FileName}");
                return Task.FromResult(file);
            }
        }

        internal void SaveIndex(DbFile file)
        {
            lock (_lock)
            {
                _index?.Save(file.DbFileStoredIndex);
            }
        }

        /// <summary>
        /// Saves the entry first, so a status the file has set is stored before handlers see the
        /// error.
        /// </summary>
        internal void OnFileError(DbFile file, string message)
        {
            SaveIndex(file);
            Error?.Invoke(this, new DatabaseError($"{Path.GetFileName(file.Path)}: {message}", false));
        }
    }
}
