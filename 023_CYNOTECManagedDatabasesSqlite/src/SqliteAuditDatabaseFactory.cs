/*
 * Supplies the SQLite parts of the audit database, building a new object on each call: a
 * SQLiteConnection from the stored string, an initialized inserter, or a repository.
 * GetDatabaseInitializer casts the connection it receives, so it accepts only a SQLiteConnection,
 * such as one from GetDbConnection.
 */
using System.Data.Common;
using System.Data.SQLite;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.Sqlite
{
    public class SqliteAuditDatabaseFactory : AuditDbFactory
    {
        private readonly string _connectionString;

        public SqliteAuditDatabaseFactory(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Initialize runs here, so callers receive an inserter that is ready to use.
        /// </summary>
        public override IInserter<ExternalAuditRecord> GetAuditInserter()
        {
            var inserter = new SqliteEntityInserter<ExternalAuditRecord>();
            inserter.Initialize();
            return inserter;
        }

        public override IRepository GetRepository()
        {
            return new SqliteRepositoryAudit();
        }

        public override string Name => "Sqlite";

        public override DbConnection GetDbConnection()
        {
            return new SQLiteConnection(_connectionString);
        }

        protected override IDatabaseInitializer GetDatabaseInitializer(DbConnection connection)
        {
            return new SqliteAuditDatabaseInitializer((SQLiteConnection)connection);
        }
    }
}
