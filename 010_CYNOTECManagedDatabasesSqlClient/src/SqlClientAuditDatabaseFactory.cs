/*
 * Supplies the SQL Server parts of the audit database: connections built from the stored
 * connection string, an initialized inserter, a repository and an initializer. Initialize runs the
 * base step first, then reads from sys.databases whether the connected database has read-committed
 * snapshot on and keeps that value. Both isolation-level getters branch on the kept value, so they
 * only reflect the database once Initialize has run.
 */
using System.Data;
using System.Data.SqlClient;
using Dapper;
using System.Data.Common;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.SqlClient
{
    public class SqlClientAuditDatabaseFactory : AuditDbFactory
    {
        private readonly string _connectionString;
        /// <summary>
        /// Holds is_read_committed_snapshot_on for the current database; it stays 0 until
        /// Initialize sets it.
        /// </summary>
        private int _isReadCommittedSnapshotOn;

        public SqlClientAuditDatabaseFactory(string connectionString)
        {
            _connectionString = connectionString;
        }

        public override IInserter<ExternalAuditRecord> GetAuditInserter()
        {
            var inserter = new SqlClientEntityInserter<ExternalAuditRecord>();
            inserter.Initialize();
            return inserter;
        }

        public override IRepository GetRepository()
        {
            return new SqlClientAuditRepository();
        }

        public override string Name { get { return "SqlClient"; } }

        public override DbConnection GetDbConnection()
        {
            return new SqlConnection(_connectionString);
        }

        protected override IDatabaseInitializer GetDatabaseInitializer(DbConnection connection)
        {
            return new SqlClientAuditDatabaseInitializer(connection);
        }

        /// <summary>
        /// Until Initialize has run the flag is 0, so reads use ReadUncommitted; row-versioned ReadCommitted
        /// only when the database reports the setting as 1.
        /// </summary>
        public override IsolationLevel GetReadIsolationLevel()
        {
            return _isReadCommittedSnapshotOn != 1 ? IsolationLevel.ReadUncommitted : IsolationLevel.ReadCommitted;
        }
        public override IsolationLevel GetUpdateIsolationLevel()
        {
            // Updates get Unspecified unless the flag is exactly 1, in which case they get
            // ReadCommitted.
            return _isReadCommittedSnapshotOn != 1 ? IsolationLevel.Unspecified : IsolationLevel.ReadCommitted;
        }

        public override void Initialize(DbConnection connection, bool unused)
        {
            base.Initialize(connection, unused);
            // The base step runs before the lookup. The row is matched by connection.Database,
            // which is the name of the connected database, and QuerySingle throws unless exactly
            // one row comes back.
            _isReadCommittedSnapshotOn =  connection.QuerySingle<int>("SELECT is_read_committed_snapshot_on FROM sys.databases WHERE name = @Database", new { Database = connection.Database});
        }
    }
}
