/*
 * Creates and drops the audit schema on the connection handed in by the factory. Create runs the
 * DDL for DBDETAILS, AUDITLOG and DBSYNCINFO, then records the factory's DbId and RequiredVersion
 * in DBDETAILS, all in one transaction. Clear drops the same three tables in one transaction. Both
 * call BeginTransaction on the stored connection, so that connection must already be open.
 */
using System.Data;
using Dapper;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.Postgres
{
    public class PostgresAuditDatabaseInitializer : IDatabaseInitializer
    {
        private readonly IDbConnection _connection;

        public PostgresAuditDatabaseInitializer(IDbConnection connection)
        {
            _connection = connection;
        }

        public void Upgrade() { } // In case of new versions there should be upgrade scripts written and executed here
        #region refactoring
        public void Clear()
        {
            // IF EXISTS lets Clear succeed on a database where some or all of these tables are
            // missing.
            string sql = @"DROP TABLE IF EXISTS AUDITLOG;DROP TABLE IF EXISTS DBDETAILS;DROP TABLE IF EXISTS DBSYNCINFO;";
            using (var transaction = _connection.BeginTransaction())
            {
                _connection.Execute(sql, transaction: transaction);
                transaction.Commit();
            }
        }

        public void Create(IDbFactory factory)
        {
            // The cast throws InvalidCastException for any factory that is not an AuditDbFactory.
            var dbFactory = (AuditDbFactory)factory;

            // The tables are created without IF NOT EXISTS, so Create fails if any of them already
            // exists; run Clear first. RefId is BIGSERIAL, so an insert that omits it draws the
            // next value from its own sequence.
            const string sql = @"
CREATE TABLE DBDETAILS (
				DbId TEXT PRIMARY KEY,
				DbVersion INTEGER NOT NULL
		);

CREATE TABLE AUDITLOG (
    Id BIGSERIAL PRIMARY KEY NOT NULL,
	RefId BIGSERIAL,
    Time DOUBLE PRECISION,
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
	Date1 DOUBLE PRECISION,
	Date2 DOUBLE PRECISION,
	Date3 DOUBLE PRECISION,
	ServerId INTEGER,
	ConnectionId INTEGER,
	ConnectionType INTEGER,
	RemoteAddress TEXT,
	Result INTEGER
);
CREATE INDEX IX_AUDITLOG_Time ON AUDITLOG(Time);

CREATE TABLE DBSYNCINFO (
			SystemId TEXT PRIMARY KEY,
			RefId INTEGER,
			Time DOUBLE PRECISION
		);
";

            using (var transaction = _connection.BeginTransaction())
            {
                _connection.Execute(sql, transaction: transaction);
                
                // The version row shares the DDL's transaction, and PostgreSQL DDL is
                // transactional, so a failed insert also undoes the table creation.
                _connection.Execute(
                    "INSERT INTO DBDETAILS (DbId, DbVersion) VALUES (@DbId, @DbVersion);",
                    new DbDetails
                    {
                        DbId = dbFactory.DbId,
                        DbVersion = dbFactory.RequiredVersion
                    },
                    transaction);
                     
                transaction.Commit();
            }
        }
        #endregion
    }
}
