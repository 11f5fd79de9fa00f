/*
 * Accepts write requests into a bounded in-memory queue and answers queries over database files
 * that each cover one time interval. Start launches a writer thread that drains the queue in
 * batches and maps each transaction id to a DbFile chosen by its master record's start time. It
 * groups the batch by file and writes each group through a SessionManager session, retrying groups
 * that threw. QueryAsync scans the file manager's intervals in the requested time order, queries
 * each file, sorts and caps the merged rows, and reports chunks per interval through IProgress.
 * The writer thread also starts two background loops: one publishes status when database errors
 * change, the other rebuilds the data channel set whenever it is signalled.
 */
using Dapper;
using Managed.Common;
using Managed.Common.Arrays;
using Managed.Common.Extensions;
using Managed.Common.Logging;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IxriVex.IndexDb;
using IxriVex.Serialization;

namespace IxriVex
{
    /// <summary>
    /// Owns the writer thread, the write queue, the active query list and the transaction-to-file
    /// map; SetConfig must supply a config before QueryAsync or the writer loop dereference it.
    /// </summary>
    public class TimeSeriesDb : IDisposable
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Used only by ProcessResult to collapse repeated master rows, which recur once for every
        /// detail row joined to the same master.
        /// </summary>
        private static readonly IEqualityComparer<object[]> RowEqualityComparer = new ArrayEqualityComparer<object>();

        private readonly DbFileManager _fileManager;
        private readonly string _folder;

        private readonly SessionManager _sessionManager;
        /// <summary>
        /// Auto-reset signal awaited by StartRefreshDataChannels; several Set calls made before the
        /// loop wakes cause a single refresh.
        /// </summary>
        private readonly AutoResetEvent _dataChannelsRefreshRequestedEvent = new AutoResetEvent(false);
        /// <summary>
        /// Guards the _config swap in SetConfig and every read or change of
        /// _cancellationTokenSource in Start and Stop.
        /// </summary>
        private readonly object _controlLock = new object();
        /// <summary>
        /// Pending writes, locked on itself by Write, Dequeue and GetQueueCount; bounded by
        /// QueueLimit.
        /// </summary>
        private readonly Queue<WriteRequest> _queue = new Queue<WriteRequest>();
        /// <summary>
        /// Queries in flight keyed by request Id, kept only for GetStatusData; a second query with
        /// an Id already present makes Add throw.
        /// </summary>
        private readonly SortedDictionary<long, TimeSeriesDbQueryRequest> _requests = new SortedDictionary<long, TimeSeriesDbQueryRequest>();
        private readonly Transactions _transactions = new Transactions();

        /// <summary>
        /// Lets the idle writer loop wake before its 50 ms timeout; only Stop sets it, so Write
        /// does not wake the writer and new items wait for the next poll.
        /// </summary>
        private readonly AutoResetEvent _writerThreadEvent = new AutoResetEvent(false);
        /// <summary>
        /// Null while stopped, live while running, cancelled only during Stop until Stop clears it
        /// again.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Replaced whole by SetConfig; readers copy it into a local so a single pass uses one
        /// config.
        /// </summary>
        private volatile TimeSeriesDbConfig _config;
        /// <summary>
        /// Null until the first refresh; each refresh assigns a new set instead of changing the old
        /// one, so a set already returned by GetDataChannels is not altered by this class.
        /// </summary>
        private SortedSet<string> _dataChannels = null;
        /// <summary>
        /// Only ever set to true, either when the folder exists at thread start or when the first
        /// batch is processed.
        /// </summary>
        private volatile bool _isActive = false;
        private Thread _writerThread;

        /// <summary>
        /// Only wires file manager events; no thread, session or file work begins until Start.
        /// </summary>
        public TimeSeriesDb(TimeSpan interval, string folder)
        {
            _folder = folder;
            _fileManager = new DbFileManager(interval, folder);
            _sessionManager = new SessionManager(_fileManager);

            _fileManager.DbFileRemoved += _fileManager_DbFileRemoved;
            _fileManager.Error += _fileManager_Error;
            _fileManager.Initialized += _fileManager_Initialized;
        }

        /// <summary>
        /// Write throws once the queue holds this many items; lowering it does not drop items
        /// already queued, and the writer's retry batch is not counted.
        /// </summary>
        public int QueueLimit { get; set; } = 100000;

        public bool IsActive => _isActive;

        /// <summary>
        /// Stop runs first so the writer thread has been joined before the events it waits on and
        /// the session manager are disposed.
        /// </summary>
        public void Dispose()
        {
            Stop();

            _dataChannelsRefreshRequestedEvent.Dispose();
            _writerThreadEvent.Dispose();
            _sessionManager.Dispose();
        }

        public event EventHandler DataChannelsUpdated;
        public event EventHandler<DatabaseError> Error;

        /// <summary>
        /// Two-way index between transaction ids and files. Each id entry holds the same HashSet
        /// instance stored for its file, so removing an id also updates that file's set; a single
        /// lock covers both dictionaries.
        /// </summary>
        private class Transactions
        {
            private readonly Dictionary<DbFile, HashSet<string>> _fileTransactions = new Dictionary<DbFile, HashSet<string>>();
            private readonly Dictionary<string, (DbFile dbFile, HashSet<string> transactions)> _transactions = new Dictionary<string, (DbFile dbFile, HashSet<string> transactions)>();

            /// <summary>
            /// Dictionary.Add throws if the id is already mapped, which is why the writer checks
            /// TryGetDbFile before calling this.
            /// </summary>
            public void Add(string transactionId, DbFile dbFile)
            {
                lock (_transactions)
                {
                    var transactions = _fileTransactions.GetOrCreate(dbFile, () => new HashSet<string>());
                    transactions.Add(transactionId);
                    _transactions.Add(transactionId, (dbFile, transactions));
                }
            }

            /// <summary>
            /// An unknown id yields the default tuple, so the result is null.
            /// </summary>
            public DbFile GetDbFile(string transactionId)
            {
                lock (_transactions)
                {
                    return _transactions.GetValueOrDefault(transactionId).dbFile;
                }
            }

            /// <summary>
            /// Unknown ids are ignored; the file keeps its entry in _fileTransactions even after
            /// its last id is removed.
            /// </summary>
            public void Remove(string transactionId)
            {
                lock (_transactions)
                {
                    if (!_transactions.TryGetValue(transactionId, out var t))
                    {
                        return;
                    }

                    t.transactions.Remove(transactionId);
                    _transactions.Remove(transactionId);
                }
            }

            /// <summary>
            /// Drops the file and every id mapped to it in one step, so no id is left pointing at a
            /// removed file.
            /// </summary>
            public void Remove(DbFile dbFile)
            {
                lock (_transactions)
                {
                    if (!_fileTransactions.TryGetValue(dbFile, out var transactions))
                    {
                        return;
                    }

                    _fileTransactions.Remove(dbFile);
                    foreach (var id in transactions)
                    {
                        _transactions.Remove(id);
                    }
                }
            }

            public bool TryGetDbFile(string transactionId, out DbFile dbFile)
            {
                lock (_transactions)
                {
                    if (!_transactions.TryGetValue(transactionId, out var result))
                    {
                        dbFile = null;
                        return false;
                    }

                    dbFile = result.dbFile;
                    return true;
                }
            }
        }

        /// <summary>
        /// Returns a fresh list on each call, which StartUpdateStatus relies on to compare one
        /// snapshot with the previous one.
        /// </summary>
        public List<DatabaseError> GetDatabaseErrors()
        {
            var result = new List<DatabaseError>();

            result.AddRange(_fileManager.GetDatabaseErrors());

            return result;
        }

        /// <summary>
        /// Returns null until the first data channel refresh has run.
        /// </summary>
        public SortedSet<string> GetDataChannels()
        {
            return _dataChannels;
        }

        public int GetQueueCount()
        {
            lock (_queue)
            {
                return _queue.Count;
            }
        }

        /// <summary>
        /// Builds a diagnostic snapshot from the session manager, queries in flight, per-file
        /// details and queue fill level. Record totals are summed across files from each file's
        /// "Record" and "RecordDetail" counts.
        /// </summary>
        public object GetStatusData()
        {
            var sessionManagerStats = _sessionManager.GetStats();
            var queries = new SortedDictionary<string, object>();
            var databaseErrors = GetDatabaseErrors();
            var openFiles = new SortedDictionary<string, object>();

            List<TimeSeriesDbQueryRequest> requests;
            // The values are copied under the lock so that queries adding or removing themselves
            // cannot disturb the enumeration below.
            lock (_requests)
            {
                requests = _requests.Values.ToList();
            }

            var queryStatus = new SortedDictionary<long, object>();
            foreach (var request in requests)
            {
                var status = request.QueryStatus;
                // Progress divides processed by total intervals as nullable doubles and falls back
                // to 0 when no status exists yet; for example, 3 of 8 intervals is formatted with
                // two decimals as 37.50 percent.
                queryStatus.Add(request.Id,
                    new
                    {
                        Id = request.Id,
                        QueryId = request.QueryRequest.Id,
                        Progress = $"{((double?)status?.ProcessedIntervals / status?.Intervals ?? 0d):P2}",
                        Duration = status?.Duration ?? TimeSpan.Zero,
                        Count = status?.RowCount ?? 0
                    }
                );
            }

            long recordCount = 0;
            long recordDetailCount = 0;

            foreach (var file in _fileManager.GetDbFiles().OrderByDescending(x => x.StartTime))
            {
                // Declared dynamic so that Name and IsOpen can be read from the anonymous object
                // after the lock is released.
                dynamic fileInfo;
                Dictionary<string, long> recordCounts;

                // Every file property is read inside one lock on the file object, giving one
                // consistent set of values per file.
                lock (file)
                {
                    fileInfo = new
                    {
                        Id = file.DatabaseFileId,
                        Name = Path.GetFileName(file.Path),
                        Status = file.DbFileStoredIndex?.DbFileStatus,
                        Message = file.Message,
                        StartTimeUtc = file.StartTime,
                        MaxTimeUtc = file.MaxTime,
                        ReferenceCount = file.ReferenceCount,
                        UseCount = file.UseCount,
                        IsAvailable = file.IsAvailable,
                        IsReadable = file.IsReadable,
                        IsWritable = file.IsWritable,
                        IsCached = file.IsCached,
                        IsOpen = file.IsOpen,
                        IsValid = file.IsValid,
                        TransactionCount = file.Transactions?.Count ?? 0,
                        RecordCounts = file.RecordCounts,
                        UpdateCount = file.UpdateCount,
                        FileSize = file.FileSize,
                        Info = file.DbInfo,
                    };

                    recordCounts = file.RecordCounts;
                }

                queries.Add(fileInfo.Name, fileInfo);
                if (fileInfo.IsOpen)
                {
                    openFiles.Add(fileInfo.Name, fileInfo);
                }

                if (recordCounts != null)
                {
                    // The counts are read from a copy because this code runs outside the file
                    // lock.
                    var recordCountsCopy = new Dictionary<string, long>(recordCounts);
                    if (recordCountsCopy.TryGetValue("Record", out var fileRecordCount))
                    {
                        recordCount += fileRecordCount;
                    }

                    if (recordCountsCopy.TryGetValue("RecordDetail", out var fileRecordDetailCount))
                    {
                        recordDetailCount += fileRecordDetailCount;
                    }
                }
            }

            var databaseInfo = new
            {
                DataChannelCount = queries.Count,
                RecordCount = recordCount,
                RecordDetailCount = recordDetailCount
            };

            var queue = new
            {
                Length = GetQueueCount(),
                Limit = QueueLimit
            };

            return new
            {
                SessionManager = sessionManagerStats,
                DatabaseErrors = databaseErrors,
                QueryStatus = queryStatus,
                Queue = queue,
                DatabaseInfo = databaseInfo,
                OpenFiles = openFiles,
                DataChannels = queries
            };
        }

        /// <summary>
        /// Registers the request, waits for the optional delay, and resolves which intervals to
        /// scan. For each interval it queries every file, merges and sorts the rows, takes what the
        /// MaxRecords budget allows, and builds one DataChunk per file. The final report always has
        /// IsCompleted true and Progress 1, and the finally block unregisters the request even on
        /// cancellation or error.
        /// </summary>
        public async Task QueryAsync(TimeSeriesDbQueryRequest request, IProgress<TimeSeriesDbQueryProgress> progress)
        {
            var sw = Stopwatch.StartNew();

            lock (_requests)
            {
                _requests.Add(request.Id, request);
            }

            var cancellationToken = request.CancellationToken;

            try
            {
                if (request.QueryRequest.Delay != null)
                {
                    // The delay is given in seconds and converted to milliseconds; the request's
                    // token can cancel the wait.
                    await Task.Delay(request.QueryRequest.Delay.Value * 1000, cancellationToken);
                }

                var config = _config;
                var dataSchema = config.Schema.ToDataSchema();
                // With no data channels requested, one completed empty response is reported; the
                // finally block still unregisters the request.
                if (!request.DataChannels.Any())
                {
                    var empty = new TimeSeriesDbQueryProgress
                    {
                        QueryResponse = new QueryResponse
                        {
                            DataChunks = new List<DataChunk>(),
                            Schema = dataSchema,
                            IsCountExceeded = false
                        },
                        Progress = 1,
                        IsCompleted = true
                    };

                    progress.Report(empty);

                    return; // no data
                }

                DbInterval[] intervals;
                // Without a file id, every interval overlapping MinTime to MaxTime is scanned, and
                // a null result is treated as empty. With a file id, only that file is scanned,
                // wrapped in an interval that starts at its StartTime and has the configured
                // length; an unknown id scans nothing.
                if (string.IsNullOrEmpty(request.QueryRequest.DatabaseFileId))
                {
                    intervals = await _fileManager.GetIntervalsAsync(request.MinTime, request.MaxTime, cancellationToken) ?? Array.Empty<DbInterval>();
                }
                else
                {
                    var dbFile = await _fileManager.GetFileByIdAsync(request.QueryRequest.DatabaseFileId, cancellationToken);
                    if (dbFile != null)
                    {
                        var interval = new DbInterval(dbFile.StartTime, _config.Interval);
                        interval.Add(dbFile);

                        intervals = new[] { interval };
                    }
                    else
                    {
                        intervals = Array.Empty<DbInterval>();
                    }
                }

                var resultFields = DbQueryBuilder.GetResultFields(request.QueryRequest, request.SchemaLookup);
                // Column positions of four fixed field ids within the result fields; FindIndex
                // returns -1 when a field is absent. These positions are the sort keys below.
                var rowMasterIdIndex = resultFields.FindIndex(x => x.Id == "A6A606EB-17DD-479C-9234-939A5E747615");
                var rowIdIndex = resultFields.FindIndex(x => x.Id == "05BBA2EE-556B-4AF5-86EB-76B3F9DA3583");
                var rowTimeIndex = resultFields.FindIndex(x => x.Id == "21D6E5F4-9E8A-441B-99A8-02A9891FAAFA");
                var rowStartTimeIndex = resultFields.FindIndex(x => x.Id == "DD022F56-FF98-452A-851C-6D262EF2E0FD");

                var dbCount = 0;
                var rowCount = 0;
                var intervalCount = 0;
                bool countExceeded = false;
                bool completed = false;

                // Any order other than Ascending reverses the interval list, so intervals are
                // scanned in the opposite sequence.
                var intervalsToScan = request.QueryRequest.TimeSortOrder != SortOrder.Ascending
                    ? intervals.Reverse()
                    : intervals;

                TimeSeriesDbQueryProgress response = null;
                foreach (var interval in intervalsToScan)
                {
                    // Each interval's response is reported at the start of the next iteration,
                    // which keeps the last one back so it can be sent after the loop marked as
                    // complete.
                    if (response != null)
                    {
                        progress.Report(response);
                    }

                    intervalCount++;

                    var dataChunks = new List<DataChunk>();

                    var intervalRows = new List<(DbFile, List<object[]> rows)>();
                    // A null interval adds no rows but still counts toward intervalCount and the
                    // progress fraction.
                    if (interval != null)
                    {
                        foreach (var file in interval.Files)
                        {
                            TimeSeriesDbQueryResponse dbResult = null;

                            // The session is taken with the request's priority and disposed before
                            // sorting. A file that cannot be read or has no db adds no rows but is
                            // still counted in dbCount.
                            using (var session = await _sessionManager.GetSessionAsync(file, request.Priority, request.CancellationToken))
                            {
                                if (session.DbFile?.CanRead() == true)
                                {
                                    var db = await session.DbFile?.GetOrCreateDbAsync();
                                    if (db != null)
                                    {
                                        dbResult = db.Query(request);

                                        var memoryUsage = db.QueryDbSize();
                                        session.DbFile.UpdateMemoryUsage(memoryUsage);
                                    }
                                }
                            }

                            dbCount++;

                            if (dbResult?.Rows != null)
                            {
                                intervalRows.Add((file, dbResult.Rows));
                            }

                            dbResult = null;
                        }
                    }

                    // Flattens the results into (file, row) pairs so the file's StartTime can
                    // break ties between rows that come from different files.
                    var fileRows = intervalRows.SelectMany(x => x.rows, (tuple, objects) => (tuple.Item1, objects));
                    IOrderedEnumerable<(DbFile, object[])> combinedRows;

                    // Rows sort by start time, then by row time when the row-id column exists,
                    // then by file start time, master id and finally row id. Without a row-id
                    // column, the row-time and row-id keys are skipped.
                    if (request.QueryRequest.TimeSortOrder == SortOrder.Ascending)
                    {
                        if (rowIdIndex < 0)
                        {
                            combinedRows = fileRows
                                .OrderBy(x => x.Item2[rowStartTimeIndex])
                                .ThenBy(x => x.Item1.StartTime)
                                .ThenBy(x => x.Item2[rowMasterIdIndex]);
                        }
                        else
                        {
                            combinedRows = fileRows
                                .OrderBy(x => x.Item2[rowStartTimeIndex])
                                .ThenBy(x => x.Item2[rowTimeIndex])
                                .ThenBy(x => x.Item1.StartTime)
                                .ThenBy(x => x.Item2[rowMasterIdIndex])
                                .ThenBy(x => x.Item2[rowIdIndex]);
                        }
                    }
                    else
                    {
                        if (rowIdIndex < 0)
                        {
                            combinedRows = fileRows
                                .OrderByDescending(x => x.Item2[rowStartTimeIndex])
                                .ThenByDescending(x => x.Item1.StartTime)
                                .ThenByDescending(x => x.Item2[rowMasterIdIndex]);
                        }
                        else
                        {
                            combinedRows = fileRows
                                .OrderByDescending(x => x.Item2[rowStartTimeIndex])
                                .ThenByDescending(x => x.Item2[rowTimeIndex])
                                .ThenByDescending(x => x.Item1.StartTime)
                                .ThenByDescending(x => x.Item2[rowMasterIdIndex])
                                .ThenByDescending(x => x.Item2[rowIdIndex]);
                        }
                    }

                    // This is the remaining budget. For example, with MaxRecords 1000 and 900 rows
                    // already counted, at most 100 sorted rows are taken from this interval.
                    // rowCount grows only by what ProcessResult counts, so rows that ProcessResult
                    // drops do not use up the budget.
                    var maxRecords = request.MaxRecords - rowCount;
                    var combinedLength = intervalRows.Sum(x => x.rows?.Count ?? 0);
                    // GroupBy keeps keys in order of first appearance and keeps element order
                    // inside each group, so each file's chunk holds its rows in sorted order.
                    foreach (var managerGroup in combinedRows
                        .Take(maxRecords)
                        .GroupBy(x => x.Item1.DatabaseFileId, x => x.Item2))
                    {
                        var result = ProcessResult(managerGroup, resultFields, request.DataChannels);

                        rowCount += result.counter;

                        var dataChunk = new DataChunk
                        {
                            Data = new Dictionary<string, object[][]>
                            {
                                { "Record", result.masterRows.ToArray() },
                                { "RecordDetail", result.detailRows.ToArray() }
                            },
                            DatabaseFileId = managerGroup.Key,
                        };

                        dataChunks.Add(dataChunk);
                    }

                    // Once the budget is used up, scanning stops after this interval.
                    // countExceeded is set when this interval held more joined rows than the
                    // budget allowed; for example, 250 rows against a budget of 100 sets it.
                    if (rowCount >= request.MaxRecords)
                    {
                        completed = true;
                        if (combinedLength > maxRecords)
                        {
                            countExceeded = true;
                        }
                    }

                    // The status is stored on the request so that GetStatusData can show live
                    // progress while the scan runs.
                    var status = new QueryStatus(intervals.Length, intervalCount, rowCount, sw.Elapsed);
                    request.QueryStatus = status;

                    response = new TimeSeriesDbQueryProgress
                    {
                        QueryResponse = new QueryResponse
                        {
                            DataChunks = dataChunks,
                            Schema = dataSchema,
                            IsCountExceeded = countExceeded
                        },
                        Progress = (double)status.ProcessedIntervals / status.Intervals,
                        IsCompleted = completed
                    };

                    if (completed)
                    {
                        break;
                    }
                }

                // The response is still null only when there were no intervals to scan.
                if (response == null)
                {
                    response = new TimeSeriesDbQueryProgress
                    {
                        QueryResponse = new QueryResponse
                        {
                            DataChunks = new List<DataChunk>(),
                            Schema = dataSchema,
                            IsCountExceeded = false
                        },
                        Progress = 1,
                        IsCompleted = true
                    };
                }

                // Forced here because the last interval's response may have been built with
                // IsCompleted false.
                response.IsCompleted = true;
                response.Progress = 1;

                progress.Report(response);
            }
            finally
            {
                lock (_requests)
                {
                    _requests.Remove(request.Id);
                }
            }
        }

        public void ResetCache()
        {
            _fileManager.ResetCache();
        }

        /// <summary>
        /// The file manager receives the same config under the control lock. The writer loop
        /// re-reads _config after grouping each batch, so a new WriteBucketCount takes effect from
        /// the next dequeue.
        /// </summary>
        public void SetConfig(TimeSeriesDbConfig config)
        {
            lock (_controlLock)
            {
                _config = config;

                _fileManager.SetConfig(config);
            }
        }

        /// <summary>
        /// Returns without doing anything while already running. Throws if called while a Stop has
        /// cancelled the token but has not finished yet. After Stop completes, a new token source
        /// allows a restart; the session manager starts before the writer thread.
        /// </summary>
        public void Start()
        {
            lock (_controlLock)
            {
                if (_cancellationTokenSource?.IsCancellationRequested == true)
                {
                    throw new TimeSeriesDbException("Invalid state");
                }
                else if (_cancellationTokenSource != null)
                {
                    return;
                }

                _cancellationTokenSource = new CancellationTokenSource();
                var cancellationToken = _cancellationTokenSource.Token;

                _sessionManager.Start();

                // The token is captured in a local so the thread keeps it after Stop sets the
                // source to null.
                _writerThread = new Thread(() => WriterThreadWorker(cancellationToken));
                _writerThread.Start();
            }
        }

        public event EventHandler<StatusEventArgs> StatusUpdated;

        /// <summary>
        /// Cancels under the lock, then wakes and joins the writer thread outside it so the lock is
        /// not held while waiting. It then stops the session manager and clears the source. A
        /// second Stop that arrives during this returns at once, without waiting for the join.
        /// </summary>
        public void Stop()
        {
            lock (_controlLock)
            {
                if (_cancellationTokenSource == null)
                {
                    return;
                }

                if (_cancellationTokenSource.IsCancellationRequested)
                {
                    return;
                }
                _cancellationTokenSource.Cancel();
            }

            _writerThreadEvent.Set();
            // The join waits for the batch in progress to finish; the two async loops are not
            // awaited and end through their own cancellation handling.
            _writerThread.Join();

            _sessionManager.Stop();

            lock (_controlLock)
            {
                _cancellationTokenSource = null;
            }
        }

        /// <summary>
        /// Throws instead of blocking when the queue is full. Writes are accepted even before Start
        /// and stay queued until the writer thread runs.
        /// </summary>
        public void Write(WriteRequest request)
        {
            lock (_queue)
            {
                if (_queue.Count >= QueueLimit)
                {
                    throw new TimeSeriesDbException("Queue is full");
                }

                _queue.Enqueue(request);
            }
        }

        /// <summary>
        /// Serialization sits inside the lambda, so it happens only when debug logging is enabled.
        /// </summary>
        protected virtual void OnError(DatabaseError e)
        {
            Logger.Debug(() => Serializer.Serialize(e));

            Error?.Invoke(this, e);
        }

        protected virtual void OnStatusUpdated(StatusEventArgs e)
        {
            Logger.Info(() => Serializer.Serialize(e));

            StatusUpdated?.Invoke(this, e);
        }

        internal DbFileManager GetFileManager()
        {
            return _fileManager;
        }

        /// <summary>
        /// Forgetting the removed file's transactions means later writes for those ids must pick a
        /// file again from their master record's start time, or are rejected if they have none. The
        /// data channel set is refreshed as well.
        /// </summary>
        private void _fileManager_DbFileRemoved(object sender, DbFileEventArgs e)
        {
            _transactions.Remove(e.DbFile);
            _dataChannelsRefreshRequestedEvent.Set();
        }

        private void _fileManager_Error(object sender, DatabaseError e)
        {
            OnError(e);
        }

        private void _fileManager_Initialized(object sender, EventArgs e)
        {
            _dataChannelsRefreshRequestedEvent.Set();
        }

        /// <summary>
        /// Takes up to count items in FIFO order; the result may be empty.
        /// </summary>
        private List<WriteRequest> Dequeue(int count)
        {
            var result = new List<WriteRequest>();

            lock (_queue)
            {
                while (_queue.Count > 0 && result.Count < count)
                {
                    result.Add(_queue.Dequeue());
                }
            }

            return result;
        }

        /// <summary>
        /// Splits joined result rows into master and detail arrays, using each field's table name
        /// to place its column. Rows with a data channel column keep only channel names found in
        /// dataChannels, and the column value is replaced in place by the mapped id. A master row
        /// is produced only when the master id column exists and is non-null; a detail row is
        /// produced only together with one. For example, a master with two details gives two joined
        /// rows, two detail rows, a counter of 2, and one master row after Distinct.
        /// </summary>
        private (List<object[]> masterRows, List<object[]> detailRows, int counter) ProcessResult(IEnumerable<object[]> rows, List<DbField> resultTable, Dictionary<string, int> dataChannels)
        {
            var resultMasterRecords = new List<(int index, DbField field)>();
            var resultDetailRecords = new List<(int index, DbField field)>();
            var rowMasterIdIndex = -1;
            var rowRidIndex = -1;
            var rowDataChannelIndexIndex = -1;

            // Records each result column's index in field order, which fixes the position of every
            // value inside the master and detail arrays.
            for (var index = 0; index < resultTable.Count; index++)
            {
                var field = resultTable[index];

                if (field.TableName == "Record")
                {
                    resultMasterRecords.Add((index, field));

                    if (field.Id == "A6A606EB-17DD-479C-9234-939A5E747615")
                    {
                        rowMasterIdIndex = index;
                    }
                }
                else if (field.TableName == "RecordDetail")
                {
                    resultDetailRecords.Add((index, field));

                    if (field.Id == "05BBA2EE-556B-4AF5-86EB-76B3F9DA3583")
                    {
                        rowRidIndex = index;
                    }
                }

                // Checked separately from the table name, so the channel column is found whichever
                // table it belongs to.
                if (field.Id == "F56C317C-3F74-40CC-95EA-68E4784E3F58")
                {
                    rowDataChannelIndexIndex = index;
                }
            }

            var masterRows = new List<object[]>();
            var detailRows = new List<object[]>();
            var counter = 0;
            foreach (var row in rows)
            {
                if (rowDataChannelIndexIndex >= 0)
                {
                    // A null or non-string value fails the pattern and drops the row, just as an
                    // unknown channel name does.
                    if (row[rowDataChannelIndexIndex] is not string dataChannel ||
                        !dataChannels.TryGetValue(dataChannel, out var dataChannelId))
                    {
                        continue;
                    }
                    else
                    {
                        row[rowDataChannelIndexIndex] = dataChannelId;
                    }
                }

                if (rowMasterIdIndex != -1 && row[rowMasterIdIndex] != null)
                {
                    var masterRow = new object[resultMasterRecords.Count];
                    for (var i = 0; i < resultMasterRecords.Count; i++)
                    {
                        var (index, _) = resultMasterRecords[i];
                        masterRow[i] = row[index];
                    }
                    masterRows.Add(masterRow);

                    if (rowRidIndex != -1 && row[rowRidIndex] != null)
                    {
                        var detailRow = new object[resultDetailRecords.Count];
                        for (var i = 0; i < resultDetailRecords.Count; i++)
                        {
                            var (index, _) = resultDetailRecords[i];
                            detailRow[i] = row[index];
                        }
                        detailRows.Add(detailRow);
                    }

                    counter++;
                }
            }

            // Distinct keeps the first occurrence of each master row in order; the counter was
            // taken before duplicates were removed.
            return (masterRows.Distinct(RowEqualityComparer).ToList(), detailRows, counter);
        }

        /// <summary>
        /// Collects the union of channel names from readable files; a null index yields an empty
        /// set. The event fires only when the set changes, and the first refresh always fires it
        /// because _dataChannels is still null.
        /// </summary>
        private void RefreshDataChannels(DbIntervals index)
        {
            var files = index?.GetIntervals().SelectMany(x => x.Files).ToArray();
            var result = new SortedSet<string>();
            if (files != null)
            {
                foreach (var file in files)
                {
                    if (!file.IsReadable)
                    {
                        continue;
                    }

                    foreach (var item in file.DataChannels)
                    {
                        result.Add(item);
                    }
                }
            }

            if (_dataChannels != null && result.SetEquals(_dataChannels))
            {
                return;
            }

            _dataChannels = result;

            DataChannelsUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fire-and-forget loop. Task.Yield returns control to the writer thread immediately so
        /// that thread can continue with its setup, and cancellation ends the loop quietly.
        /// </summary>
        private async void StartRefreshDataChannels(CancellationToken cancellationToken)
        {
            await Task.Yield();

            try
            {
                while (!cancellationToken.IsCancellationRequested)
                {
                    await _dataChannelsRefreshRequestedEvent.WaitOneAsync(cancellationToken);

                    var index = await _fileManager.GetIndexAsync( cancellationToken);

                    RefreshDataChannels(index);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Polls once a second. StatusUpdated is raised on the first pass and again whenever the
        /// error list differs element by element from the previous poll.
        /// </summary>
        private async void StartUpdateStatus(CancellationToken cancellationToken)
        {
            await Task.Yield();
            var lastDatabaseErrors = (List<DatabaseError>)null;

            try
            {
                while (!cancellationToken.IsCancellationRequested)
                {
                    var databaseErrors = GetDatabaseErrors();

                    if (lastDatabaseErrors == null || !Enumerable.SequenceEqual(lastDatabaseErrors, databaseErrors, DatabaseErrorEqualityComparer.Default))
                    {
                        OnStatusUpdated(new StatusEventArgs(databaseErrors));
                    }

                    lastDatabaseErrors = databaseErrors;

                    await Task.Delay(1000, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// The writer loop. Each pass takes the retry batch or dequeues new items, resolves each
        /// transaction to a file, groups requests by file, writes each group, and keeps any group
        /// that threw for the next pass.
        /// </summary>
        private void WriterThreadWorker(CancellationToken cancellationToken)
        {
            Logger.Info("Started");

            StartUpdateStatus(cancellationToken);
            StartRefreshDataChannels(cancellationToken);

            // A non-null value here is retried before anything new is dequeued, keeping failed
            // writes ahead of later ones.
            var failedRequests = (List<WriteRequest>)null;

            // When the folder is missing, the file manager is not started yet; the refresh is
            // signalled so that the data channel set is still published, empty. The first batch
            // below starts the file manager.
            if (!Directory.Exists(_folder))
            {
                _dataChannelsRefreshRequestedEvent.Set();
            }
            else
            {
                _isActive = true;

                _fileManager.Start();
            }

            var config = _config;

            try
            {
                while (!cancellationToken.IsCancellationRequested)
                {
                    List<WriteRequest> requests = null;
                    var closedTransactions = new List<(string transactionId, DbFile dbFile)>();
                    try
                    {
                        if (failedRequests != null)
                        {
                            Logger.Info($"Retry {failedRequests.Count} failed requests");
                        }

                        // Only the config read at thread start or after the previous batch's
                        // grouping sets the batch size here.
                        requests = failedRequests ?? Dequeue(config.WriteBucketCount);
                        if (requests.Count == 0)
                        {
                            // Sleeps until the timeout or until Stop sets the event, then rechecks
                            // cancellation.
                            _writerThreadEvent.WaitOne(50);
                            continue;
                        }

                        _isActive = true;

                        _fileManager.Start();

                        // Waits for the file index before transactions are resolved to files.
                        _fileManager.GetIndexAsync(cancellationToken).WaitSync();

                        var requestGroup = new Dictionary<DbFile, List<WriteRequest>>();

                        foreach (var request in requests)
                        {
                            var transactionId = request.TransactionId;
                            var masterRecord = request.MasterRecord;

                            // An unmapped transaction needs a master record with a StartTime to
                            // choose or create its file. Without one, an error is raised and the
                            // request is dropped.
                            if (!_transactions.TryGetDbFile(transactionId, out var dbFile))
                            {
                                if (masterRecord?.StartTime == null)
                                {
                                    Logger.Warn("Transaction " + transactionId + " not started");
                                    OnError(new DatabaseError("Transaction " + transactionId + " not started", default));
                                    continue;
                                }

                                // If no file results, the id stays unmapped, so a later request
                                // with the same id tries again; this request is skipped below and
                                // not retried.
                                dbFile = _fileManager.GetOrCreateFileAsync(masterRecord.StartTime.Value, cancellationToken).WaitSync();

                                if (dbFile != null)
                                {
                                    _transactions.Add(transactionId, dbFile);
                                }
                            }

                            if (masterRecord != null)
                            {
                                // An EndTime closes the transaction, so it is unmapped before the
                                // write. It is remembered in closedTransactions so the mapping can
                                // be restored if this batch's write fails.
                                if (masterRecord.EndTime != null)
                                {
                                    _transactions.Remove(transactionId);
                                    if (dbFile != null)
                                    {
                                        closedTransactions.Add((transactionId, dbFile));
                                    }
                                }
                            }

                            if (dbFile == null)
                            {
                                Logger.Info("Transaction " + transactionId + " cannot be written: no data file");
                                continue;
                            }

                            // Groups requests per file while keeping their order within each file.
                            requestGroup.GetOrCreate(dbFile, () => new List<WriteRequest>()).Add(request);
                        }

                        config = _config;
                        // Iterates over a copy because groups written without an exception are
                        // removed from requestGroup inside the loop.
                        foreach (var group in requestGroup.ToList())
                        {
                            using (Logger.LogDuration(LogLevel.Debug, "Process Bucket"))
                            { 
                                var sw = Stopwatch.StartNew();
                                var dbFile = group.Key;
                                var bucketData = group.Value;
                                using(Logger.PushScopeNested(Path.GetFileName(dbFile.Path) ?? ""))
                                { 
                                    try
                                    {
                                        using (Logger.LogDuration(LogLevel.Debug, "GetSession"))
                                        { 
                                            using (var session = _sessionManager.GetSession(dbFile))
                                            {
                                                _fileManager.GetIndexAsync(cancellationToken).WaitSync(); // to start db session, if not started

                                                using (Logger.LogDuration(LogLevel.Debug, "GetOrCreateDb"))
                                                {
                                                    // A missing db or a file that cannot be written is
                                                    // only logged, and the group is still removed at the
                                                    // end, so those requests are not retried.
                                                    var db = session.DbFile?.GetOrCreateDb();
                                                    if (db != null)
                                                    {
                                                        if (session.DbFile?.CanWrite() == true)
                                                        {
                                                            using (Logger.LogDuration(LogLevel.Debug, "Write bucket to Db"))
                                                            {
                                                                // The schema is applied before every write so the db
                                                                // matches the config read just above.
                                                                db.SetSchema(config.Schema);

                                                                // The file's transaction set is passed by reference;
                                                                // db.Write may replace it, and the result is stored
                                                                // back on the file.
                                                                var transactions = session.DbFile.Transactions;
                                                                db.Write(bucketData, ref transactions);
                                                                session.DbFile.Transactions = transactions;

                                                                // Max over nullable values ignores nulls and returns
                                                                // null when no request carries an EndTime, in which
                                                                // case MaxTime is left unchanged.
                                                                var maxTime = bucketData.Max(x => x.MasterRecord?.EndTime);
                                                                var recordsCount = bucketData.Count(x => x.MasterRecord != null);
                                                                var recordDetailsCount = bucketData.Select(x => x.DetailRecords?.Count ?? 0).Sum();
                                                                // For example, three requests with master records
                                                                // and ten detail records in total give 13 updates.
                                                                var dbUpdates = recordsCount + recordDetailsCount;

                                                                session.DbFile.AddUpdates(dbUpdates);

                                                                if (maxTime != null)
                                                                {
                                                                    session.DbFile.UpdateMaxTime(maxTime.Value.AsUtc());
                                                                }

                                                                // Passes the distinct non-null channel names; a
                                                                // refresh is signalled only when the file reports
                                                                // that its channel list changed.
                                                                if (session.DbFile.UpdateDataChannels(bucketData.Select(x => x.MasterRecord?.DataChannel).Where(x => x != null).Distinct()))
                                                                {
                                                                    _dataChannelsRefreshRequestedEvent.Set();
                                                                }

                                                                var memoryUsage = db.QueryDbSize();
                                                                session.DbFile.UpdateMemoryUsage(memoryUsage);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            Logger.Trace("Skip: session is not writable");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        Logger.Trace("Skip: no db");
                                                    }
                                                }

                                                // Reaching this line marks the group as written; any
                                                // group still in requestGroup afterwards becomes the
                                                // retry batch.
                                                requestGroup.Remove(dbFile);
                                            }
                                        }
                                        sw.Stop();

                                        // Built lazily at debug level and skipped when less than 1
                                        // ms has elapsed, which avoids dividing by zero. For
                                        // example, 500 records in 250 ms reports 2000.0 rec/s.
                                        Logger.Debug(() =>
                                        {
                                            if (sw.ElapsedMilliseconds > 0)
                                            {
                                                var recordsCount = bucketData.Select(x => x.MasterRecord).Count(x => x != null);
                                                var recordDetailsCount = bucketData.Select(x => x.DetailRecords?.Count ?? 0).Sum();

                                                return $"{bucketData.Count} buckets, {recordsCount} records, {1000 * recordsCount / sw.Elapsed.TotalMilliseconds:F1} rec/s, {recordDetailsCount} details, {1000 * recordDetailsCount / sw.Elapsed.TotalMilliseconds:F1} rec/s in {sw.Elapsed.TotalMilliseconds} ms";
                                            }

                                            return null;
                                        });
                                    }
                                    catch (OperationCanceledException e)
                                    {
                                        // Cancellation leaves the group in requestGroup, which the
                                        // loop condition then acts on.
                                        Logger.Trace(e);
                                    }
                                    catch (Exception ex)
                                    {
                                        // The error is reported, and the group stays in
                                        // requestGroup so it is retried on the next pass.
                                        Logger.Error(ex);
                                        OnError(new DatabaseError(ex.Message, true));
                                    }
                                }
                            }
                        }

                        // An empty leftover becomes null so the next pass dequeues new work
                        // instead of retrying.
                        failedRequests = requestGroup.SelectMany(x => x.Value).ToList();
                        if (failedRequests.Count == 0)
                        {
                            failedRequests = null;
                        }

                        // A closed transaction whose group failed is mapped back to its file, so
                        // the retry writes to the same file rather than choosing one again from
                        // the start time.
                        foreach (var (closedId, closedFile) in closedTransactions)
                        {
                            if (requestGroup.ContainsKey(closedFile) && !_transactions.TryGetDbFile(closedId, out _))
                            {
                                _transactions.Add(closedId, closedFile);
                            }
                        }
                    }
                    catch (OperationCanceledException e)
                    {
                        // Cancellation outside a group leaves failedRequests as it was, and the
                        // loop condition then ends the thread.
                        Logger.Trace(e);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);

                        // The whole current batch becomes the retry batch. If the error happened
                        // before a batch was taken, the previous retry batch is kept. Every closed
                        // transaction from this batch is mapped back before a 50 ms pause.
                        failedRequests = requests ?? failedRequests;
                        foreach (var (closedId, closedFile) in closedTransactions)
                        {
                            if (!_transactions.TryGetDbFile(closedId, out _))
                            {
                                _transactions.Add(closedId, closedFile);
                            }
                        }

                        _writerThreadEvent.WaitOne(50);
                    }
                }
            }
            finally
            {
                // Runs whenever the loop exits, so the file manager stops together with the writer
                // thread.
                _fileManager.Stop();
            }
        }
    }
}
