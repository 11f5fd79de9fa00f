/*
 * Supplies the PostgreSQL pieces of the audit database. Each call builds something new: an Npgsql
 * connection from the stored connection string, an audit repository, an initialized inserter for
 * audit records, or an initializer bound to a connection the caller supplies. Only the connection
 * string is kept between calls.
 */
using System.Data.Common;

using CYNOTECManagedDatabases.Data;

using Npgsql;

namespace CYNOTECManagedDatabases.Postgres
{
    public class PostgresAuditDatabaseFactory : AuditDbFactory
    {
        private readonly string _connectionString;

        public PostgresAuditDatabaseFactory(string connectionString)
        {
            _connectionString = connectionString;
        }

        public override IInserter<ExternalAuditRecord> GetAuditInserter()
        {
            var inserter = new PostgresEntityInserter<ExternalAuditRecord>();
            inserter.Initialize();
            return inserter;
        }

        public override IRepository GetRepository()
        {
            return new PostgresAuditRepository();
        }

        /// <summary>
        /// The audit factory reports the name "Npgsql", while the VA history factory reports
        /// "Postgres".
        /// </summary>
        public override string Name { get { return "Npgsql"; } }

        public override DbConnection GetDbConnection()
        {
            return new NpgsqlConnection(_connectionString);
        }
        protected override IDatabaseInitializer GetDatabaseInitializer(DbConnection connection)
        {
            return new PostgresAuditDatabaseInitializer(connection);
        }
    }
}
