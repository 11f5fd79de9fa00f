/*
 * Defines how a backend reaches and prepares its database: IDbFactory hands out connections, tests
 * the schema and creates, upgrades or clears it. DbFactory hands that work to an
 * IDatabaseInitializer built for each call from the connection. Its Test first looks for a
 * DBDETAILS table, then reads the row with this factory's DbId in a read transaction and compares
 * its version. AuditDbFactory and VAHistoryDbFactory fix the DbId and cast the repository to their
 * own interface. The VA history factory adds a SystemId check to Test and reads InstanceUid once
 * Initialize has upgraded the schema.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using CYNOTECManagedDatabases.Serialization;

namespace CYNOTECManagedDatabases.Data
{
    public interface IDatabaseInitializer
    {
        void Upgrade();

        void Clear();

        void Create(IDbFactory factory);
    }

    /// <summary>
    /// One backend's way to the database: connections, schema and the isolation levels to use.
    /// </summary>
    public interface IDbFactory
    {
        string Name { get; }

        DbConnection GetDbConnection();

        DatabaseInfo Test(DbConnection connection, Action<string> log);

        void Create(DbConnection connection);

        void Initialize(DbConnection connection, bool createSchema);

        void Clear(DbConnection connection);

        IsolationLevel GetReadIsolationLevel();

        IsolationLevel GetUpdateIsolationLevel();
    }

    public abstract class DbFactory : LoggableObject, IDbFactory
    {
        public abstract string Name { get; }

        /// <summary>The DbId written to DBDETAILS, which tells one kind of database from another.</summary>
        public abstract string DbId { get; }

        /// <summary>The DbVersion in DBDETAILS that this code works with.</summary>
        public virtual int RequiredVersion => 1;

        public abstract DbConnection GetDbConnection();

        public abstract IRepository GetRepository();

        protected abstract IDatabaseInitializer GetDatabaseInitializer(DbConnection connection);

        public virtual IsolationLevel GetReadIsolationLevel() => IsolationLevel.ReadCommitted;

        public virtual IsolationLevel GetUpdateIsolationLevel() => IsolationLevel.ReadCommitted;

        public void Create(DbConnection connection)
        {
            Logger.Info($"{Name} create schema");

            // A new initializer is built on every call; passing this lets it call back into the
            // factory.
            GetDatabaseInitializer(connection).Create(this);
        }

        public void Clear(DbConnection connection)
        {
            Logger.Info($"{Name} clear schema");

            GetDatabaseInitializer(connection).Clear();
        }

        /// <summary>
        /// Brings an existing schema up to date; createSchema lets a backend that creates its
        /// schema by itself do so first.
        /// </summary>
        public virtual void Initialize(DbConnection connection, bool createSchema)
        {
            GetDatabaseInitializer(connection).Upgrade();
        }

        /// <summary>
        /// Valid when DBDETAILS holds this DbId at the required version.
        /// </summary>
        public virtual DatabaseInfo Test(DbConnection connection, Action<string> log)
        {
            // IsValid starts false, so each early return below reports a failed test together with
            // what was learned up to that point.
            var info = new DatabaseInfo { Name = Name, DbId = DbId, RequiredVersion = RequiredVersion };

            // Checked first, so the DBDETAILS query below only runs when the table exists.
            if (!HasSchema(connection))
            {
                log("Schema - Failed: no DBDETAILS table");
                return info;
            }

            // The transaction is never committed; it only gives the read the backend's read
            // isolation level and ends when disposed.
            using (var transaction = connection.BeginTransaction(GetReadIsolationLevel()))
            {
                var details = GetRepository().GetDbDetails(connection, transaction).FirstOrDefault(x => x.DbId == DbId);

                if (details == null)
                {
                    log($"Schema - Failed: no {DbId} in DBDETAILS");
                    return info;
                }

                // Set before the comparison, so a failed result still reports the version found;
                // e.g. 2 found against 1 required gives DbVersion 2 with IsValid false.
                info.DbVersion = details.DbVersion;

                if (details.DbVersion != RequiredVersion)
                {
                    log($"Schema - Failed: version {details.DbVersion}, required {RequiredVersion}");
                    return info;
                }
            }

            log("Schema - Succeeded");

            info.IsValid = true;

            return info;
        }

        protected bool HasSchema(DbConnection connection)
        {
            // Case-insensitive, so a backend that lists the table as dbdetails still counts.
            return GetTables(connection).Any(x => string.Equals(x, "DBDETAILS", StringComparison.OrdinalIgnoreCase));
        }

        protected virtual IList<string> GetTables(DbConnection connection)
        {
            // Reads the ADO.NET Tables schema collection and takes its TABLE_NAME column; a cell
            // that is not a string becomes null through as. Virtual, so a backend can list its
            // tables another way.
            return connection.GetSchema("Tables").Select().Select(x => x["TABLE_NAME"] as string).ToList();
        }
    }

    public abstract class AuditDbFactory : DbFactory
    {
        public override string DbId => "AuditDatabase";

        public abstract IInserter<ExternalAuditRecord> GetAuditInserter();

        /// <summary>
        /// The cast throws InvalidCastException when GetRepository returns something that is not an
        /// IAuditRepository.
        /// </summary>
        public IAuditRepository GetAuditRepository() => (IAuditRepository)GetRepository();
    }

    public abstract class VAHistoryDbFactory : DbFactory, IDisposable
    {
        protected VAHistoryDbFactory(string systemId)
        {
            SystemId = systemId;
        }

        public override string DbId => "VAHistoryDatabase";

        /// <summary>The system that owns the database; written to DbValues on Create.</summary>
        public string SystemId { get; }

        /// <summary>The database's own uid from DbValues, read by Initialize.</summary>
        public Guid InstanceUid { get; private set; }

        /// <summary>When set, Test only passes if DbValues holds this factory's SystemId.</summary>
        public bool CheckSystemId { get; set; } = true;

        /// <summary>When set, Initialize(connection, true) creates a missing schema.</summary>
        protected virtual bool AutoCreateSchema => false;

        public abstract IInserter<VAHistoryRecord> GetVAHistoryInserter();

        public abstract IInserter<VAHistoryAsset> GetVAAssetInserter();

        public virtual IInserter<Record> GetRecordInserter() => throw new NotSupportedException($"{Name} keeps the channel in the record");

        public virtual IInserter<RecordTag> GetRecordTagInserter() => throw new NotSupportedException($"{Name} keeps the tags in VAHistoryAssets");

        public IVAHistoryRepository GetVAHistoryRepository() => (IVAHistoryRepository)GetRepository();

        public virtual IExtendedConnection GetExtendedConnection() => new ExtendedConnection(GetDbConnection());

        /// <summary>How many records a caller hands to the inserter at once.</summary>
        public virtual int GetInsertBatchSize() => 1000;

        /// <summary>Backends that need no lock of their own return null, which using accepts.</summary>
        public virtual IDisposable AcquireLock(LockMode mode) => null;

        public override void Initialize(DbConnection connection, bool createSchema)
        {
            // Creates only when the caller asks, the backend allows it and DBDETAILS is absent; an
            // existing schema is left to the upgrade.
            if (createSchema && AutoCreateSchema && !HasSchema(connection))
            {
                Create(connection);
            }

            // The upgrade runs on every call, after any create, so InstanceUid is only read once
            // the schema is in place.
            base.Initialize(connection, createSchema);

            // Called with no transaction; Guid.Parse throws if the stored text is null or not a
            // GUID.
            InstanceUid = Guid.Parse(GetVAHistoryRepository().GetDbValue(connection, null, "InstanceUid"));
        }

        public override DatabaseInfo Test(DbConnection connection, Action<string> log)
        {
            var info = base.Test(connection, log);

            // The SystemId check runs only when the base test passed, and its result replaces
            // IsValid.
            if (info.IsValid)
            {
                using (var transaction = connection.BeginTransaction(GetReadIsolationLevel()))
                {
                    info.IsValid = TestTables(connection, transaction, GetVAHistoryRepository(), log);
                }
            }

            return info;
        }

        protected virtual bool TestTables(DbConnection connection, DbTransaction transaction, IVAHistoryRepository repository, Action<string> log)
        {
            if (!CheckSystemId)
            {
                return true;
            }

            var systemId = repository.GetDbValue(connection, transaction, "SystemId");

            // Ordinal string equality; a null stored value passes only if this factory's SystemId
            // is null too.
            var isValid = systemId == SystemId;

            log(isValid ? "SystemId - Succeeded" : $"SystemId - Failed: the database belongs to {systemId}");

            return isValid;
        }

        /// <summary>
        /// Virtual and empty here, so a derived factory can override it.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
