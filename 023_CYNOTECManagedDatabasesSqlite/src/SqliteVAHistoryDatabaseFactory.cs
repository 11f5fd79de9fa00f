/*
 * Builds SQLite connections, inserters, the repository and the initializer for the VA history
 * database. Each factory instance has one reader-writer lock, which AcquireLock hands out as a
 * disposable that exits the same mode it entered. Every connection string gets TRUNCATE
 * journalling and foreign-key enforcement appended, which the cascading RecordTags foreign key
 * needs. Initialize only prepares the folder of the database file, while tables come from the
 * initializer, which requires a SQLiteConnection.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using NLog;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.Sqlite
{
    public class SqliteVAHistoryDatabaseFactory : VAHistoryDbFactory
    {
        private readonly string _connectionString;

        /// <summary>
        /// The lock is per factory instance, so it coordinates only callers sharing this factory,
        /// not other factories or processes using the same file.
        /// </summary>
        private readonly ReaderWriterLockSlim _readerWriterLock = new ReaderWriterLockSlim();

        public SqliteVAHistoryDatabaseFactory(string connectionString, string systemId, bool createSchema)
            : base(systemId)
        {
            // foreign keys=true makes SQLite enforce the RecordTags foreign key and its ON DELETE
            // CASCADE. TRUNCATE journal mode empties the rollback journal at commit instead of
            // deleting it.
            _connectionString = connectionString + ";Journal Mode=TRUNCATE;foreign keys=true;";
            AutoCreateSchema = createSchema;
            CheckSystemId = false;
        }

        public override string Name => "Sqlite";
        protected override bool AutoCreateSchema { get; }

        public override DbConnection GetDbConnection()
        {
            return GetConnection();
        }

        private SQLiteConnection GetConnection()
        {
            return new SQLiteConnection(_connectionString);
        }

        public override IExtendedConnection GetExtendedConnection()
        {
            return new SQLiteExtendedConnection(GetConnection());
        }

        public override IRepository GetRepository()
        {
            return new SqliteVAHistoryRepository();
        }

        public override IsolationLevel GetReadIsolationLevel()
        {
            return IsolationLevel.ReadCommitted;
        }

        public override int GetInsertBatchSize()
        {
            return 10000;
        }

        /// <summary>
        /// This blocks until the lock is held. ReaderWriterLockSlim created with the default
        /// constructor forbids recursion, so a thread asking again while holding the lock gets
        /// LockRecursionException.
        /// </summary>
        public override IDisposable AcquireLock(LockMode mode)
        {
            return ReaderWriterLockSlimDisposer.AcquireLock(_readerWriterLock, mode, Logger);
        }

        public override IInserter<VAHistoryAsset> GetVAAssetInserter()
        {
            var inserter = new SqliteEntityInserter<VAHistoryAsset>();
            inserter.Initialize();
            return inserter;
        }

        /// <summary>
        /// Returns at once if the data source file exists. Otherwise it creates the file's folder
        /// so SQLite can create the file when a connection opens. For Data Source=C:\data\va.db, a
        /// missing C:\data is created. A missing Data Source gives null, which File.Exists treats
        /// as absent and the check below skips.
        /// </summary>
        public void Initialize()
        {
            var builder = new SQLiteConnectionStringBuilder { ConnectionString = _connectionString };
            var databaseFile = builder.DataSource;
            if (File.Exists(databaseFile))
                return;

            var path = Path.GetDirectoryName(databaseFile);
            // GetDirectoryName returns null for a root path and an empty string for a bare file name;
            // no folder is created then.
            if (!string.IsNullOrEmpty(path))
                Directory.CreateDirectory(path);
        }

        public override IInserter<VAHistoryRecord> GetVAHistoryInserter()
        {
            var inserter = new SqliteEntityInserter<VAHistoryRecord>();
            inserter.Initialize();
            return inserter;
        }

        public override IInserter<Record> GetRecordInserter()
        {
            var inserter = new SqliteEntityInserter<Record>();
            inserter.Initialize();
            return inserter;
        }

        public override IInserter<RecordTag> GetRecordTagInserter()
        {
            var inserter = new SqliteEntityInserter<RecordTag>();
            inserter.Initialize();
            return inserter;
        }

        public static DatabaseOptions DatabaseOptions { get; } = new DatabaseOptions
        {
            ParameterNameFunc = x => $"@p{x}",
            TableNameFunc = x => x.TableName,
            ColumnNameFunc = x => x.ColumnName,
            MaxParameters = 99,
            MaxRows = 1
        };

        protected override IDatabaseInitializer GetDatabaseInitializer(DbConnection connection)
        {
            return new SqliteVAHistoryDatabaseInitializer((SQLiteConnection)connection);
        }

        public override void Dispose()
        {
            _readerWriterLock?.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Reports success without touching the connection, so the table check always passes for
        /// SQLite.
        /// </summary>
        protected override bool TestTables(DbConnection connection, DbTransaction transaction, IVAHistoryRepository repository, Action<string> log)
        {
            return true;
        }

        /// <summary>
        /// Pairs one lock acquisition with its release by remembering the entered mode.
        /// </summary>
        private class ReaderWriterLockSlimDisposer : IDisposable
        {
            private readonly ReaderWriterLockSlim _readerWriterLock;
            private readonly LockMode _mode;

            private bool _disposed;

            private readonly Logger Logger;

            private ReaderWriterLockSlimDisposer(ReaderWriterLockSlim readerWriterLock, LockMode mode, Logger logger)
            {
                Logger = logger;
                _readerWriterLock = readerWriterLock;
                _mode = mode;
            }

            /// <summary>
            /// The lock is entered before the disposer exists, so if entering throws there is
            /// nothing to release. An unknown mode throws before any lock is taken. The lambdas
            /// build trace text only when tracing is enabled.
            /// </summary>
            public static IDisposable AcquireLock(ReaderWriterLockSlim readerWriterLock, LockMode mode, Logger logger)
            {
                logger.Trace(() => $"Enter {mode}");

                switch (mode)
                {
                    case LockMode.Read:
                        readerWriterLock.EnterReadLock();
                        break;
                    case LockMode.Write:
                        readerWriterLock.EnterWriteLock();
                        break;
                    case LockMode.Upgradeable:
                        readerWriterLock.EnterUpgradeableReadLock();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                logger.Trace(() => $"Entered {mode}");

                return new ReaderWriterLockSlimDisposer(readerWriterLock, mode, logger);
            }

            /// <summary>
            /// Must run on the thread that acquired the lock, because ReaderWriterLockSlim tracks
            /// ownership per thread. The _disposed flag turns a second Dispose into a no-op, so the
            /// lock is exited only once.
            /// </summary>
            public void Dispose()
            {
                if (_disposed)
                    return;

                _disposed = true;

                switch (_mode)
                {
                    case LockMode.Read:
                        _readerWriterLock.ExitReadLock();
                        break;
                    case LockMode.Write:
                        _readerWriterLock.ExitWriteLock();
                        break;
                    case LockMode.Upgradeable:
                        _readerWriterLock.ExitUpgradeableReadLock();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                Logger.Trace(() => $"Exited {_mode}");
            }
        }
    }
}
