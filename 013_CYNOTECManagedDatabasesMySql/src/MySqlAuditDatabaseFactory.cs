/*
 * Supplies the MySQL-specific pieces that the AuditDbFactory base needs. It builds connections
 * from the stored connection string, hands out an inserter for ExternalAuditRecord rows and a
 * repository, and creates a schema initializer bound to a given connection. It also lists the
 * tables already present in the current database. Each inserter has Initialize called on it before
 * it is returned, so callers receive a ready instance.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using MySqlConnector;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.MySql
{
    public class MySqlAuditDatabaseFactory : AuditDbFactory
    {
        private readonly string _connectionString;
        
        public MySqlAuditDatabaseFactory(string connectionString)
        {
            _connectionString = connectionString;
        }
        
        public override string Name => "MySql";

        public override IInserter<ExternalAuditRecord> GetAuditInserter()
        {
            MySqlEntityInserter<ExternalAuditRecord> mySqlEntityInserter = 
                new MySqlEntityInserter<ExternalAuditRecord>();
            mySqlEntityInserter.Initialize();
            return mySqlEntityInserter;
        }

        public override IRepository GetRepository()
        {
            return new MySqlAuditRepository();
        }

        public override DbConnection GetDbConnection()
        {
            return new MySqlConnection(_connectionString);
        }

        protected override IDatabaseInitializer GetDatabaseInitializer(DbConnection connection)
        {
            return new MySqlAuditDatabaseInitializer(connection);
        }

        public override IsolationLevel GetReadIsolationLevel() => IsolationLevel.ReadUncommitted;

        protected override IList<string> GetTables(DbConnection connection)
        {
            // Keeps only the schema rows whose table_schema equals the connection's current
            // database, compared case-insensitively. Tables with the same name in other schemas on
            // the same server are therefore not counted. The table_name values are returned as
            // strings.
            return connection.GetSchema("Tables").Select().Where(x =>
                string.Equals(x["table_schema"] as string, connection.Database, System.StringComparison.OrdinalIgnoreCase))
                .Select(x => x["table_name"]).Cast<string>().ToList();
        }
    }
}
