using Managed.Common;
using Managed.Common.Logging;
using NLog;
using System;
using System.IO;
using IxriVex.DatabaseEngine.Infrastructure;

namespace IxriVex.DuckDb
{
    /// <summary>
    /// Represents a database
    /// </summary>
    public class DuckDbDatabase : IDisposable
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IDatabase _nativeDatabase;
        private bool _disposed;

        /// <summary>
        /// Creates a new <see cref="DuckDbDatabase" /> instance
        /// </summary>
        /// <param name="path">Path for file-based database</param>
        /// <param name="readOnly">Determines whether open database in read-only mode</param>
        public DuckDbDatabase(string path = null, bool readOnly = false)
        {
            Logger.Trace("");
            Path = path;
            IsReadOnly = readOnly;
            // A null or empty path opens an in-memory database. Its contents are lost when it is
            // disposed.
            _nativeDatabase = DatabaseEngine.DatabaseFactory.OpenDatabase(path, readOnly);
            Logger.Debug($"{(string.IsNullOrEmpty(path) ? "In-memory" : System.IO.Path.GetFileName(path))} " +
                         $"database created");
        }
        /// <summary>
        /// Gets database storage version
        /// </summary>
        public long StorageVersion => _nativeDatabase.StorageVersion;
        /// <summary>
        /// Gets a value indicating whether the database is opened in read-only mode
        /// </summary>
        public bool IsReadOnly { get; }
        /// <summary>
        /// Gets database path
        /// </summary>
        public string Path { get; }

        /// <inheritdoc />
        public void Dispose()
        {
            Logger.Trace("");

            // The disposed flag stops a second release when both Dispose and the finalizer run.
            if (_disposed)
                return;

            _disposed = true;

            // Closing a file database can take a noticeable time, so the native dispose is timed.
            using (Logger.LogDuration( LogLevel.Debug, "_nativeDatabase?.Dispose()"))
                _nativeDatabase?.Dispose();
            
            Logger.Debug($"{(string.IsNullOrEmpty(Path) ? "In-memory" : System.IO.Path.GetFileName(Path))} " +
                         $"database disposed");
        }

        /// <summary>
        /// Creates a new <see cref="DuckDbConnection" /> instance
        /// </summary>
        /// <returns><see cref="DuckDbConnection" /> instance</returns>
        public DuckDbConnection CreateConnection()
        {
            Logger.Trace("");
            // Each connection owns its native connection. Connections should be disposed before
            // this database.
            return new DuckDbConnection(_nativeDatabase.CreateConnection());
        }

        /// <summary>
        /// If the object was never disposed, the finalizer releases the native database. Without a
        /// SuppressFinalize call, it also runs after an explicit Dispose, where the flag makes it
        /// return early.
        /// </summary>
        ~DuckDbDatabase()
        {
            Logger.Trace("");
            Dispose();
        }
    }
}
