/*
 * Plays the same role as the audit factory, but for the VA history database. It builds MySQL
 * connections from the stored string, hands out initialized inserters for VAHistoryRecord and
 * VAHistoryAsset, and returns a MySqlVAHistoryRepository. It also supplies the initializer and the
 * existing-table list that the base class uses. The systemId is passed to the base constructor,
 * and CheckSystemId is then switched off.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using MySqlConnector;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.MySql
{
    public class MySqlVAHistoryDatabaseFactory : VAHistoryDbFactory
    {
        private readonly string _connectionString;

        public MySqlVAHistoryDatabaseFactory(string connectionString, string systemId) : base(systemId)
        {
            _connectionString = connectionString;
            // Set after the base constructor has run, so it overrides whatever value the base
            // assigned.
            CheckSystemId = false;
        }

        public override IInserter<VAHistoryRecord> GetVAHistoryInserter()
        {
            MySqlEntityInserter<VAHistoryRecord> mySqlEntityInserter = 
                new MySqlEntityInserter<VAHistoryRecord>();
            // Initialize is called here so that the caller receives an inserter that is ready to
            // use; the VAHistoryAsset inserter below follows the same rule.
            mySqlEntityInserter.Initialize();
            return mySqlEntityInserter;
        }

        public override IInserter<VAHistoryAsset> GetVAAssetInserter()
        {
            MySqlEntityInserter<VAHistoryAsset> mySqlEntityInserter =
                new MySqlEntityInserter<VAHistoryAsset>();
            mySqlEntityInserter.Initialize();
            return mySqlEntityInserter;
        }

        public override IRepository GetRepository()
        {
            return new MySqlVAHistoryRepository();
        }

        public override string Name => "MySql";

        public override DbConnection GetDbConnection()
        {
            return new MySqlConnection(_connectionString);
        }

        protected override IDatabaseInitializer GetDatabaseInitializer(DbConnection connection)
        {
            return new MySqlVAHistoryDatabaseInitializer(connection);
        }

        public override IsolationLevel GetReadIsolationLevel() => IsolationLevel.ReadUncommitted;

        protected override IList<string> GetTables(DbConnection connection)
        {
            // Restricts the schema rows to tables in the connection's current database, compared
            // case-insensitively, so tables in other schemas on the same server are ignored.
            return connection.GetSchema("Tables").Select().Where(x =>
                    string.Equals(x["table_schema"] as string, connection.Database, System.StringComparison.OrdinalIgnoreCase))
                .Select(x => x["table_name"]).Cast<string>().ToList();
        }
    }
}
