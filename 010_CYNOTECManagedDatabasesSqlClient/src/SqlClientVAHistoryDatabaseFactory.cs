/*
 * Supplies the SQL Server parts of the VA history database: connections from the stored connection
 * string, initialized inserters for records and for assets, a repository and an initializer. The
 * system id goes to the base constructor. Initialize runs the base step, then keeps the database's
 * read-committed snapshot flag from sys.databases. The isolation getters branch on that flag, so
 * before Initialize reads use ReadUncommitted and updates use Unspecified.
 */
using System.Data;
using System.Data.SqlClient;
using Dapper;
using System.Data.Common;
using System.Dynamic;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.SqlClient
{
    public class SqlClientVAHistoryDatabaseFactory : VAHistoryDbFactory
    {
        private readonly string _connectionString;
        /// <summary>
        /// This is 0 until Initialize runs. Only the value 1 switches both isolation getters to
        /// ReadCommitted.
        /// </summary>
        private int _isReadCommittedSnapshotOn;

        public SqlClientVAHistoryDatabaseFactory(string connectionString, string systemId) : base(systemId)
        {
            _connectionString = connectionString;
        }

        public override IInserter<VAHistoryRecord> GetVAHistoryInserter()
        {
            var inserter = new SqlClientEntityInserter<VAHistoryRecord>();
            inserter.Initialize();
            return inserter;
        }

        public override IInserter<VAHistoryAsset> GetVAAssetInserter()
        {
            var inserter = new SqlClientEntityInserter<VAHistoryAsset>();
            inserter.Initialize();
            return inserter;
        }

        public override IRepository GetRepository()
        {
            return new SqlClientVAHistoryRepository();
        }

        public override string Name { get { return "SqlClient"; } }

        public override DbConnection GetDbConnection()
        {
            return new SqlConnection(_connectionString);
        }

        protected override IDatabaseInitializer GetDatabaseInitializer(DbConnection connection)
        {
            return new SqlClientVAHistoryDatabaseInitializer(connection);
        }

        public override IsolationLevel GetReadIsolationLevel()
        {
            // For example, a flag of 1 gives ReadCommitted, and a flag of 0 gives ReadUncommitted.
            return _isReadCommittedSnapshotOn != 1 ? IsolationLevel.ReadUncommitted : IsolationLevel.ReadCommitted;
        }
        public override IsolationLevel GetUpdateIsolationLevel()
        {
            return _isReadCommittedSnapshotOn != 1 ? IsolationLevel.Unspecified : IsolationLevel.ReadCommitted;
        }

        public override void Initialize(DbConnection connection, bool unused)
        {
            base.Initialize(connection, unused);
            // QuerySingle throws unless exactly one sys.databases row matches the connection's
            // database name.
            _isReadCommittedSnapshotOn =  connection.QuerySingle<int>("SELECT is_read_committed_snapshot_on FROM sys.databases WHERE name = @Database", new { Database = connection.Database});
        }
    }
}
