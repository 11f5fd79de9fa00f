/*
 * Drops or creates the audit schema over a connection that the caller opens and keeps owning,
 * because each operation begins a transaction on it. Create builds DBDETAILS, AUDITLOG with an
 * index on Time, and DBSYNCINFO, then records the database id and version, all in one transaction.
 */
using Dapper;
using System.Data.SQLite;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.Sqlite
{
    public class SqliteAuditDatabaseInitializer : IDatabaseInitializer
    {
        private readonly SQLiteConnection _connection;

        public SqliteAuditDatabaseInitializer(SQLiteConnection connection)
        {
            _connection = connection;
        }

        public void Upgrade()
        {
        }
            
        /// <summary>
        /// IF EXISTS lets Clear run on an empty database without error, and the three drops commit
        /// together.
        /// </summary>
        public void Clear()
        {
            const string sql = @"DROP TABLE IF EXISTS AUDITLOG;DROP TABLE IF EXISTS DBDETAILS;DROP TABLE IF EXISTS DBSYNCINFO;";
            using (var transaction = _connection.BeginTransaction())
            {
                _connection.Execute(sql, transaction: transaction);
                transaction.Commit();
            }
        }

        public void Create(IDbFactory factory)
        {
            // The factory must be an AuditDbFactory, or this cast throws InvalidCastException.
            var audit = (AuditDbFactory)factory;

            const string sqlCreateTables = @"

CREATE TABLE DBDETAILS (
	DbId TEXT PRIMARY KEY,
	DbVersion INTEGER NOT NULL
); 

CREATE TABLE AUDITLOG (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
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
	SystemId TEXT PRIMARY KEY,
	RefId INTEGER,
	Time DOUBLE
);
";

            // If a statement fails before Commit, disposing the transaction rolls it back, so no
            // half-built schema remains.
            using (var transaction = _connection.BeginTransaction())
            {
                _connection.Execute(sqlCreateTables, transaction: transaction);
                // Dapper binds @DbId and @DbVersion from the DbDetails properties of the same
                // names.
                _connection.Execute("INSERT INTO DBDETAILS (DbId, DbVersion) VALUES (@DbId, @DbVersion);",
                    new DbDetails { DbId = audit.DbId, DbVersion = audit.RequiredVersion}, transaction);

                transaction.Commit();
            }
        }
    }
}
