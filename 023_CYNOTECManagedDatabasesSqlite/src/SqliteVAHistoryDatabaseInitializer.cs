/*
 * Creates or drops the VA history schema over a connection the caller has already opened, since
 * each operation begins a transaction on it. Create builds seven tables with their indexes and
 * seeds the id, version, sequence and value rows in one transaction.
 */
using Dapper;
using System.Data.SQLite;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.Sqlite
{
    public class SqliteVAHistoryDatabaseInitializer : IDatabaseInitializer
    {
        private readonly SQLiteConnection _connection;

        public SqliteVAHistoryDatabaseInitializer(SQLiteConnection connection)
        {
            _connection = connection;
        }

        public void Upgrade()
        {
        }
            
        /// <summary>
        /// Drops all seven tables Create builds, in one transaction. SQLite table names ignore
        /// case, so DbDetails matches DBDETAILS. With foreign keys enforced, dropping Records first
        /// runs an implicit delete that cascades into RecordTags.
        /// </summary>
        public void Clear()
        {
            const string sql = @"DROP TABLE IF EXISTS DbDetails;DROP TABLE IF EXISTS DbValues;DROP TABLE IF EXISTS DbSequences;DROP TABLE IF EXISTS Records;DROP TABLE IF EXISTS RecordTags;DROP TABLE IF EXISTS Channels;DROP TABLE IF EXISTS Tags;";
            using (var transaction = _connection.BeginTransaction())
            {
                _connection.Execute(sql, transaction: transaction);
                transaction.Commit();
            }
        }

        public void Create(IDbFactory factory)
        {
            // The factory must be a VAHistoryDbFactory, or this cast throws InvalidCastException.
            // Its DbId, RequiredVersion and SystemId fill the seed rows.
            var vaHistory = (VAHistoryDbFactory)factory;

            // Records.Id is a plain rowid key without AUTOINCREMENT, unlike Channels and Tags.
            // Channels allows one row per RecordType and ChannelUid pair. RecordTags rows are
            // deleted with their record, while TagId has no foreign key.
            const string sqlCreateTables = @"

CREATE TABLE DBDETAILS (
	DbId TEXT PRIMARY KEY,
	DbVersion INTEGER NOT NULL
); 


CREATE TABLE DbSequences (
    Field TEXT,
    NumericValue INTEGER
);


CREATE TABLE DbValues (
    Field TEXT,
    TextValue TEXT
);


CREATE TABLE Records (
    Id INTEGER PRIMARY KEY,
	Value TEXT,
    NormValue TEXT,
    Attributes TEXT,
    Time  REAL,
    X  REAL,
    Y  REAL,
    W  REAL,
    H  REAL,
    ChannelId INTEGER
);
CREATE INDEX IX_Records_Time ON Records ( Time );
CREATE INDEX IX_Records_ChannelId ON Records ( ChannelId);
CREATE INDEX IX_Records_ChannelId_Time ON Records ( ChannelId, Time);

CREATE TABLE Channels (
	Id INTEGER PRIMARY KEY AUTOINCREMENT,
	ChannelTitle TEXT,
	ChannelUid UUID, 
	RecordType INTEGER
);
CREATE UNIQUE INDEX Channels_RecordType_IDX ON Channels (RecordType, ChannelUid);


CREATE TABLE Tags (
	Id INTEGER PRIMARY KEY AUTOINCREMENT,
	TagUid UUID,
	TagTitle TEXT,
	Color INTEGER
);
CREATE UNIQUE INDEX Tags_TagUid_IDX ON Tags (TagUid);


CREATE TABLE RecordTags (
	RecordId INTEGER,
	TagId INTEGER,
	CONSTRAINT RecordTags_FK FOREIGN KEY (RecordId) REFERENCES Records(Id) ON DELETE CASCADE
);
CREATE INDEX RecordTags_RecordId_IDX ON RecordTags (RecordId);
CREATE INDEX RecordTags_TagId_IDX ON RecordTags (TagId);


";

            // A failure before Commit rolls everything back, leaving neither tables nor seed rows.
            using (var transaction = _connection.BeginTransaction())
            {
                _connection.Execute(sqlCreateTables, transaction: transaction);
                _connection.Execute("INSERT INTO DBDETAILS (DbId, DbVersion) VALUES (@DbId, @DbVersion);",
                    new DbDetails { DbId = vaHistory.DbId, DbVersion = vaHistory.RequiredVersion}, transaction);
                // Starts the VAHistoryRecord sequence at 0.
                _connection.Execute("INSERT INTO DbSequences ( Field,  NumericValue) VALUES (@Field, @NumericValue);",
                    new DbValueRecord { Field = "VAHistoryRecord", NumericValue = 0 }, transaction);
                // InstanceUid and MaintenanceId get fresh random GUIDs on every Create, so
                // rebuilding the schema changes both values.
                _connection.Execute("INSERT INTO DbValues ( Field,  TextValue) VALUES (@Field, @TextValue);",
                    new DbValueRecord { Field = "InstanceUid", TextValue = System.Guid.NewGuid().ToString() }, transaction);
                _connection.Execute("INSERT INTO DbValues ( Field,  TextValue) VALUES (@Field, @TextValue);",
                    new DbValueRecord { Field = "MaintenanceId", TextValue = System.Guid.NewGuid().ToString() }, transaction);
                _connection.Execute("INSERT INTO DbValues ( Field,  TextValue) VALUES (@Field, @TextValue);",
                    new DbValueRecord { Field = "SystemId", TextValue = vaHistory.SystemId }, transaction);

                transaction.Commit();
            }
        }
    }
}
