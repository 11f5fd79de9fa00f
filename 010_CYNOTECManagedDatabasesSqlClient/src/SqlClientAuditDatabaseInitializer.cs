/*
 * Creates and removes the audit schema on the connection it is given, which must already be open
 * because each step begins a transaction on it. Clear drops AUDITLOG, DBDETAILS and DBSYNCINFO if
 * they exist. Create builds those three tables and an index on AUDITLOG.Time, then writes one
 * DBDETAILS row with the factory's id and required version. Upgrade does nothing.
 */
using System.Data;
using Dapper;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.SqlClient
{
    public class SqlClientAuditDatabaseInitializer : LoggableObject, IDatabaseInitializer
    {
        private readonly IDbConnection _connection;

        public SqlClientAuditDatabaseInitializer(IDbConnection connection)
        {
            _connection = connection;
        }

        public void Upgrade()
        {
        }

        public void Clear()
        {
            var sqlClear = @"DROP TABLE IF EXISTS AUDITLOG;" +
                           @"DROP TABLE IF EXISTS DBDETAILS;" +
                           @"DROP TABLE IF EXISTS DBSYNCINFO;";

            // The three drops go as one batch inside one transaction, and it is committed only
            // after the whole batch succeeds.
            using (var trans = _connection.BeginTransaction())
            {
                _connection.Execute(sqlClear, new
                {
                }, trans);
                trans.Commit();
            }

        }
        public void Create(IDbFactory factory)
        {
            // The cast throws InvalidCastException for any factory that is not an AuditDbFactory;
            // DbId and RequiredVersion are read from it.
            var f = (AuditDbFactory)factory;
            var sql = @"
        CREATE TABLE DBDETAILS (
				DbId VARCHAR(100) PRIMARY KEY NOT NULL,
				DbVersion INTEGER NOT NULL
		);

        CREATE TABLE AUDITLOG (
			Id BIGINT IDENTITY PRIMARY KEY NOT NULL,
			RefId BIGINT,
			Time FLOAT,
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
			Date1 FLOAT,
			Date2 FLOAT,
			Date3 FLOAT,
			ServerId INTEGER,
			ConnectionId INTEGER,
			ConnectionType INTEGER,
			RemoteAddress TEXT,
			Result INTEGER
		);
        CREATE INDEX IX_AUDITLOG_Time ON AUDITLOG(Time);

        CREATE TABLE DBSYNCINFO (
			SystemId VARCHAR(100),
			RefId INTEGER,
			Time FLOAT,
		);
";

            var sqlInsertDbDetails = @"INSERT INTO DBDETAILS (DbId, DbVersion) VALUES (@DbId, @DbVersion);";

            // Table creation and the version row share one transaction, so a failure in either
            // leaves the transaction uncommitted.
            using (var trans = _connection.BeginTransaction())
            {
                _connection.Execute(sql, new { }, trans);
                // Dapper binds the DbDetails properties DbId and DbVersion to @DbId and @DbVersion
                // by name.
                _connection.Execute(sqlInsertDbDetails,
                    new DbDetails {DbId = f.DbId, DbVersion = f.RequiredVersion}, trans
                );
                trans.Commit();
            }
        }
    }
}
