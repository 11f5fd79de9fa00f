/*
 * Creates and drops the audit schema on the connection the factory passes in: AUDITLOG with an
 * index on Time, DBDETAILS holding the database id and version, and DBSYNCINFO keyed by SystemId.
 * Create and Clear each run their statements through a single transaction object begun on that
 * connection. Upgrade does nothing, so the schema changes only through Clear followed by Create.
 */
using System.Data;
using Dapper;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.MySql
{
    public class MySqlAuditDatabaseInitializer : IDatabaseInitializer
    {
        private readonly IDbConnection _connection;

        public MySqlAuditDatabaseInitializer(IDbConnection connection)
        {
            _connection = connection;
        }
        
        public void Upgrade()
        {
        }

        public void Clear()
        {
            // IF EXISTS lets Clear run against a database where some, all or none of the three
            // tables are present.
            const string commandText = @"DROP TABLE IF EXISTS AUDITLOG;DROP TABLE IF EXISTS DBDETAILS;DROP TABLE IF EXISTS DBSYNCINFO;";

            using IDbTransaction dbTransaction = _connection.BeginTransaction(IsolationLevel.Unspecified);
            
            _connection.Execute(commandText, null, dbTransaction);

            dbTransaction.Commit();
        }
        
        public void Create(IDbFactory factory)
        {
            // The cast throws InvalidCastException for a factory that does not derive from
            // AuditDbFactory; DbId and RequiredVersion are read from it below.
            AuditDbFactory auditDbFactory = (AuditDbFactory) factory;

            const string commandText = @"
CREATE TABLE DBDETAILS (
				DbId VARCHAR(100) PRIMARY KEY,
				DbVersion INTEGER NOT NULL
		);

CREATE TABLE AUDITLOG(
    Id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	RefId BIGINT,
    Time DOUBLE,
	Class INTEGER,
	Subclass INTEGER,
	Event INTEGER,
	Severity INTEGER,
	UserId INTEGER,
	UserName TEXT,
	ResourceId1 INTEGER,
	ResourceTitle1 TEXT,
	ResourceId2 INTEGER,
	ResourceTitle2 TEXT,
	Text1 TEXT,
	Text2 TEXT,
	Text3 TEXT,
	Number1 INTEGER,
	Number2 INTEGER,
	Number3 INTEGER,
	Date1 DOUBLE,
	Date2 DOUBLE,
	Date3 DOUBLE,
	ServerId INTEGER,
	ConnectionId INTEGER,
	ConnectionType INTEGER,
	RemoteAddress TEXT,
	Result INTEGER
);
CREATE INDEX IX_AUDITLOG_Time ON AUDITLOG(Time);

CREATE TABLE DBSYNCINFO (
			SystemId VARCHAR(100) PRIMARY KEY,
			RefId INTEGER,
			Time DOUBLE
		);
";

            using IDbTransaction dbTransaction = _connection.BeginTransaction(IsolationLevel.Unspecified);
            
            // Runs all the CREATE statements in one command, within the transaction begun just
            // above.
            _connection.Execute(commandText, null, dbTransaction);
            // Writes the factory's DbId and RequiredVersion as the single DBDETAILS row. Dapper
            // binds the @DbId and @DbVersion parameters from the properties of the DbDetails
            // object.
            _connection.Execute(@"INSERT INTO DBDETAILS (DbId, DbVersion) VALUES (@DbId, @DbVersion);", 
                new DbDetails { DbId = auditDbFactory.DbId, DbVersion = auditDbFactory.RequiredVersion },
                dbTransaction);
            
            dbTransaction.Commit();
        }
    }
}
