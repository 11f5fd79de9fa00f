/*
 * Builds and removes the VA history schema on a supplied connection: the DBDETAILS, Records,
 * DbSequences, DbValues and VAHistoryAssets tables plus four indexes. After laying down the
 * tables, Create seeds a version row and a zero counter for VAHistoryRecord ids. It also adds
 * three DbValues entries: a fresh InstanceUid, a fresh MaintenanceId and the factory's SystemId.
 * MySqlVAHistoryRepository later advances the counter and replaces the MaintenanceId row that this
 * seeding creates. Upgrade is empty.
 */
using System;
using System.Data;
using Dapper;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.MySql
{
    public class MySqlVAHistoryDatabaseInitializer : IDatabaseInitializer
    {
        private readonly IDbConnection _connection;

        public MySqlVAHistoryDatabaseInitializer(IDbConnection connection)
        {
            _connection = connection;
        }

        public void Upgrade()
        {
        }

        public void Clear()
        {
            // VAHistoryAssets is dropped before Records because its foreign key references
            // Records. IF EXISTS makes Clear tolerate tables that are partly or entirely missing.
            const string commandText = @"DROP TABLE IF EXISTS DBDETAILS;DROP TABLE IF EXISTS DbValues;DROP TABLE IF EXISTS VAHistoryAssets;DROP TABLE IF EXISTS Records;DROP TABLE IF EXISTS DbSequences;";

            using IDbTransaction dbTransaction = _connection.BeginTransaction(IsolationLevel.Unspecified);
            
            _connection.Execute(commandText, null, dbTransaction);

            dbTransaction.Commit();
        }
        
        public void Create(IDbFactory factory)
        {
            // The cast throws InvalidCastException for any factory that is not a
            // VAHistoryDbFactory; DbId, RequiredVersion and SystemId are read from it below.
            VAHistoryDbFactory vaHistoryDbFactory = (VAHistoryDbFactory) factory;

            // The placeholders are filled by position from the argument list. For example, {0} to
            // {3} yield DBDETAILS(DbId VARCHAR(100), DbVersion INT), and {38} to {46} make
            // VAHistoryAssets.VAHistoryRecord_Id a foreign key to Records.Id with ON DELETE
            // CASCADE, so deleting a record also deletes its assets. Records.Id has no
            // AUTO_INCREMENT; the DbSequences counter seeded below is what ReserveIdentifiers
            // advances. The indexes cover Records(Time), Records(RecordType, ChannelUid),
            // VAHistoryAssets(VAHistoryRecord_Id) and VAHistoryAssets(Uid).
            var commandText = string.Format( @"

CREATE TABLE {0} (
    {1} VARCHAR({2}) PRIMARY KEY NOT NULL,
    {3} INT NOT NULL
); 

CREATE TABLE {4} (
    {5} BIGINT PRIMARY KEY,
    {6} VARCHAR({7}),
    {8} VARCHAR({9}),
    {10} VARCHAR({11}),    
    {12} DOUBLE PRECISION,
    {13}  FLOAT,
    {14}  FLOAT,
    {15}  FLOAT,
    {16}  FLOAT,
    {17} CHAR(36),
	{18} TEXT,
    {19} INT
);

CREATE INDEX IX_{20}_{21} ON {22} ( {23} );
CREATE INDEX IX_{24}_{25}_{26} ON {27} ( {28}, {29});

CREATE TABLE {30} (
    {31} VARCHAR({32}) PRIMARY KEY NOT NULL,
    {33} INT
);

CREATE TABLE {34} (
    {35} VARCHAR({36}) PRIMARY KEY NOT NULL,
    {37} TEXT
);

CREATE TABLE {38} (
    {39} BIGINT NOT NULL,
    {40} VARCHAR({41}),
    {42} INT,
    {43} CHAR(36),
    FOREIGN KEY ({44})
    REFERENCES {45} ({46})
    ON DELETE CASCADE
);

CREATE INDEX IX_{47}_{48} ON {49} ( {50} );
CREATE INDEX IX_{51}_{52} ON {53} ( {54} );
", "DBDETAILS", "DbId", 100, "DbVersion", "Records", "Id", "Value", 256, "NormValue",
			256, "Attributes", 4000, "Time", "X", "Y", "W", "H",
			"ChannelUid", "ChannelTitle", "RecordType", "Records", "Time", "Records", "Time",
			"Records", "RecordType", "ChannelUid", "Records", "RecordType", "ChannelUid", "DbSequences", "Field",
			256, "NumericValue", "DbValues", "Field",
			256, "TextValue", "VAHistoryAssets", "VAHistoryRecord_Id", "Tag", 256, "Color",
			"Uid", "VAHistoryRecord_Id", "Records", "Id", "VAHistoryAssets", "VAHistoryRecord_Id",
			"VAHistoryAssets", "VAHistoryRecord_Id", "VAHistoryAssets", "Uid", "VAHistoryAssets", "Uid");

            using IDbTransaction dbTransaction = _connection.BeginTransaction(IsolationLevel.Unspecified);
            
            _connection.Execute(commandText, null, dbTransaction);

            _connection.Execute($@"INSERT INTO DBDETAILS (DbId, DbVersion) VALUES (@DbId, @DbVersion);", 
                new DbDetails { DbId = vaHistoryDbFactory.DbId, DbVersion = vaHistoryDbFactory.RequiredVersion },
                dbTransaction);
            
            // Starts the VAHistoryRecord counter at 0. With this seed, a first ReserveIdentifiers
            // call for 100 raises the counter to 100 and returns 0.
            _connection.Execute($@"INSERT INTO DbSequences ( Field,  NumericValue) VALUES (@Field, @NumericValue);", 
                new DbValueRecord { Field = nameof(VAHistoryRecord), NumericValue = 0}, dbTransaction);
            
            string insertScript = $@"INSERT INTO DbValues ( Field,  TextValue) VALUES (@Field, @TextValue);";
            // InstanceUid receives a freshly generated Guid string.
            string generatedInstanceUid = Guid.NewGuid().ToString();
            
            _connection.Execute(insertScript, 
                new DbValueRecord { Field = nameof(VAHistoryDbFactory.InstanceUid), 
                    TextValue = generatedInstanceUid}, dbTransaction);
            
            // A second, independently generated Guid becomes the MaintenanceId;
            // UpdateMaintenanceId in the repository later replaces this value.
            generatedInstanceUid = Guid.NewGuid().ToString();
            _connection.Execute(insertScript, 
                new DbValueRecord { Field = "MaintenanceId", 
                    TextValue = generatedInstanceUid}, dbTransaction);
            
            // Stores the factory's SystemId alongside the two generated values.
            _connection.Execute(insertScript, 
                new DbValueRecord { Field = nameof(VAHistoryDbFactory.SystemId), 
                    TextValue = vaHistoryDbFactory.SystemId }, dbTransaction);
            
            dbTransaction.Commit();
        }
    }
}
