/*
 * Supplies the PostgreSQL pieces of the VA history database. Each call creates something fresh: an
 * Npgsql connection from the stored connection string, a repository, an initialized inserter for
 * history records or for their assets, or an initializer bound to a given connection. The systemId
 * goes to the base factory; the initializer later reads the factory's SystemId when it seeds
 * DbValues.
 */
using System.Data.Common;

using CYNOTECManagedDatabases.Data;

using Npgsql;

namespace CYNOTECManagedDatabases.Postgres
{
    public class PostgresVAHistoryDatabaseFactory : VAHistoryDbFactory
    {
        private readonly string _connectionString;

        public PostgresVAHistoryDatabaseFactory(string connectionString, string systemId):base(systemId)
        {
            _connectionString = connectionString;
        }        

        public override IInserter<VAHistoryRecord> GetVAHistoryInserter()
        {
            var inserter = new PostgresEntityInserter<VAHistoryRecord>();
            inserter.Initialize();
            return inserter;
        }

        public override IInserter<VAHistoryAsset> GetVAAssetInserter()
        {
            var inserter = new PostgresEntityInserter<VAHistoryAsset>();
            inserter.Initialize();
            return inserter;
        }

        public override IRepository GetRepository()
        {
            return new PostgresVAHistoryRepository();
        }

        public override string Name { get { return "Postgres"; } }

        public override DbConnection GetDbConnection()
        {
            return new NpgsqlConnection(_connectionString);
        }
        protected override IDatabaseInitializer GetDatabaseInitializer(DbConnection connection)
        {
            return new PostgresVAHistoryDatabaseInitializer(connection);
        }
    }
}
