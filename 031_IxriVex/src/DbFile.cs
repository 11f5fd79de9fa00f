using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using IxriVex.IndexDb;
using NLog;

namespace IxriVex
{
    /// <summary>
    /// One data file of the folder: its index entry, its state and, once opened, its database.
    /// The database stays open (cached) until the cache is reset or the manager stops.
    /// </summary>
    public class DbFile
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly DbFileManager _manager;
        private DbFileDatabase _db;
        private bool _closeRequested;

        internal DbFile(DbFileManager manager, DbFileStoredIndex storedIndex, string path)
        {
            _manager = manager;
            DbFileStoredIndex = storedIndex;
            Path = path;
            DataChannels = new SortedSet<string>(storedIndex.DataChannels ?? new List<string>());
        }

        public string DatabaseFileId => DbFileStoredIndex.DatabaseFileId;
        public string Path { get; }
        public DbFileStoredIndex DbFileStoredIndex { get; }
        public string Message { get; private set; }
        public DateTime StartTime => DbFileStoredIndex.StartTime;
        public DateTime? MaxTime { get; private set; }
        public int ReferenceCount { get; private set; }
        public long UseCount { get; private set; }
        public bool IsAvailable => DbFileStoredIndex.DbFileStatus != DbFileStatus.Missing;
        public bool IsValid => DbFileStoredIndex.DbFileStatus != DbFileStatus.Invalid;
        public bool IsReadable => IsValid && IsAvailable && File.Exists(Path);
        public bool IsWritable => IsValid && IsAvailable;
        public bool IsCached => _db != null;
        public bool IsOpen => _db != null && ReferenceCount > 0;
        /// <summary>
        /// Open transactions of this file: transaction id to master record id.
        /// </summary>
        public Dictionary<string, long> Transactions { get; set; }
        public Dictionary<string, long> RecordCounts { get; internal set; }
        public long UpdateCount { get; private set; }
        public long FileSize { get; private set; }
        public DbSize DbInfo { get; private set; }
        public SortedSet<string> DataChannels { get; private set; }

        public bool CanRead() => IsReadable;

        public bool CanWrite() => IsWritable;

        /// <summary>
        /// Opens the file's database on first use, creating the file if needed. A file that
        /// fails to open is marked invalid and gives null.
        /// </summary>
        public DbFileDatabase GetOrCreateDb()
        {
            lock (this)
            {
                if (!IsValid)
                {
                    return null;
                }

                if (_db == null)
                {
                    try
                    {
                        _db = new DbFileDatabase(this);
                        RecordCounts = _db.GetRecordCounts();
                        FileSize = Tools.GetFileLength(Path);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, $"Failed to open {Path}");
                        Message = ex.Message;
                        DbFileStoredIndex.DbFileStatus = DbFileStatus.Invalid;
                        _manager.OnFileError(this, ex.Message);
                        return null;
                    }
                }

                UseCount++;
                return _db;
            }
        }

        public Task<DbFileDatabase> GetOrCreateDbAsync()
        {
            return Task.Run(GetOrCreateDb);
        }

        public void UpdateMemoryUsage(DbSize size)
        {
            lock (this)
            {
                DbInfo = size;
                if (File.Exists(Path))
                {
                    FileSize = Tools.GetFileLength(Path);
                }
            }
        }

        public void AddUpdates(int count)
        {
            lock (this)
            {
                UpdateCount += count;
            }
        }

        public void UpdateMaxTime(DateTime time)
        {
            lock (this)
            {
                if (MaxTime == null || time > MaxTime)
                {
                    MaxTime = time;
                }
            }
        }

        /// <summary>
        /// Adds the channels written to this file; true when one was new. The index keeps them
        /// so a reopened folder knows its channels without opening every file.
        /// </summary>
        public bool UpdateDataChannels(IEnumerable<string> dataChannels)
        {
            lock (this)
            {
                var channels = new SortedSet<string>(DataChannels);
                var added = dataChannels.Count(x => channels.Add(x)) > 0;
                if (added)
                {
                    DataChannels = channels;
                    DbFileStoredIndex.DataChannels = channels.ToList();
                    _manager.SaveIndex(this);
                }
                return added;
            }
        }

        internal void AddReference()
        {
            lock (this)
            {
                ReferenceCount++;
            }
        }

        internal void ReleaseReference()
        {
            lock (this)
            {
                ReferenceCount--;
                if (ReferenceCount == 0 && _closeRequested)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// Closes the database now, or when its last session ends.
        /// </summary>
        internal void Close()
        {
            lock (this)
            {
                if (ReferenceCount > 0)
                {
                    _closeRequested = true;
                    return;
                }

                _closeRequested = false;
                _db?.Dispose();
                _db = null;
            }
        }
    }
}
