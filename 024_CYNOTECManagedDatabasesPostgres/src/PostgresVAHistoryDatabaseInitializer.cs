/*
 * Creates and drops the VA history schema on an open connection supplied by the factory. Create
 * builds DBDETAILS, Records, DbSequences, DbValues and VAHistoryAssets with their indexes. It then
 * seeds the version row, a zero id counter and three DbValues entries, all in one transaction so
 * that a failure leaves no partial schema. The repository depends on these seeded rows: the
 * VAHistoryRecord counter backs identifier reservation, and InstanceUid and MaintenanceId are read
 * by field name.
 */
using System;
using System.Data;
using Dapper;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.Postgres
{
    public class PostgresVAHistoryDatabaseInitializer : IDatabaseInitializer
    {
        private readonly IDbConnection _connection;

        public PostgresVAHistoryDatabaseInitializer(IDbConnection connection)
        {
            _connection = connection;
        }

        public void Upgrade() { } // In case of new versions there should be upgrade scripts written and executed here
        #region refactoring
        public void Clear()
        {
            // VAHistoryAssets is dropped before Records because its foreign key references
            // Records; in the other order, dropping Records would fail.
            string sql = @"DROP TABLE IF EXISTS DBDETAILS;DROP TABLE IF EXISTS DbValues;DROP TABLE IF EXISTS VAHistoryAssets;DROP TABLE IF EXISTS Records;DROP TABLE IF EXISTS DbSequences;";
            using (var transaction = _connection.BeginTransaction())
            {
                _connection.Execute(sql, transaction: transaction);
                transaction.Commit();
            }
        }

        public void Create(IDbFactory factory)
        {
            // The cast throws InvalidCastException for any factory that is not a
            // VAHistoryDbFactory.
            var dbFactory = (VAHistoryDbFactory)factory;

            // Names and sizes are filled into numbered placeholders. For example, {1} VARCHAR({2})
            // becomes DbId VARCHAR(100), and IX_{20}_{21} becomes IX_Records_Time. Records.Id is a
            // plain BIGINT with no serial default, so ids must come from the DbSequences counter.
            // ON DELETE CASCADE removes a record's assets when the record is deleted.
            string sql = string.Format(@"

CREATE TABLE {0} (
    {1} VARCHAR({2}) PRIMARY KEY NOT NULL,
    {3} INTEGER NOT NULL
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
    {17} UUID,
	{18} TEXT,
    {19} INTEGER
);

CREATE INDEX IX_{20}_{21} ON {22} ( {23} );
CREATE INDEX IX_{24}_{25}_{26} ON {27} ( {28}, {29});

CREATE TABLE {30} (
    {31} VARCHAR({32}) PRIMARY KEY NOT NULL,
    {33} INTEGER
);

CREATE TABLE {34} (
    {35} VARCHAR({36}) PRIMARY KEY NOT NULL,
    {37} TEXT
);

CREATE TABLE {38} (
    {39} BIGINT NOT NULL,
    {40} TEXT,
    {41} INTEGER,
    {42} UUID,
    FOREIGN KEY ({43})
    REFERENCES {44} ({45})
    ON DELETE CASCADE
);

CREATE INDEX IX_{46}_{47} ON {48} ( {49} );
CREATE INDEX IX_{50}_{51} ON {52} ( {53} );
",
                "DBDETAILS", //0
                "DbId", //1
                100,//2
                "DbVersion",//3
                "Records",//4
                "Id",//5
                "Value",//6
                256,//7
                "NormValue",//8
                256,//9
                "Attributes",//10
                4000,//11
                "Time",//12
                "X",//13
                "Y",//14
                "W",//15
                "H",//16
                "ChannelUid",//17
                "ChannelTitle",//18
                "RecordType",//19
                "Records",//20
                "Time",//21
                "Records",//22
                "Time",//23
                "Records",//24
                "RecordType",//25
                "ChannelUid",//26
                "Records",//27
                "RecordType",//28
                "ChannelUid",//29
                "DbSequences",//30
                "Field",//31
                256,//32
                "NumericValue",//33
                "DbValues",//34
                "Field",//35
                256,//36
                "TextValue",//37
                "VAHistoryAssets",//38
                "VAHistoryRecord_Id",//39
                "Tag",//40
                "Color",//41
                "Uid",//42
                "VAHistoryRecord_Id",//43
                "Records",//44
                "Id",//45
                "VAHistoryAssets",//46
                "VAHistoryRecord_Id",//47
                "VAHistoryAssets",//48
                "VAHistoryRecord_Id",//49
                "VAHistoryAssets",//50
                "Uid",//51
                "VAHistoryAssets",//52
                "Uid"//53
                );

            // The DDL and all seed inserts commit together; if any statement throws, the
            // transaction is disposed uncommitted and nothing remains.
            using (var transaction = _connection.BeginTransaction())
            {
                _connection.Execute(sql, transaction: transaction);

                _connection.Execute(
                    "INSERT INTO DBDETAILS (DbId, DbVersion) VALUES (@DbId, @DbVersion);",
                    new DbDetails
                    {
                        DbId = dbFactory.DbId,
                        DbVersion = dbFactory.RequiredVersion
                    },
                    transaction);

                // Seeds the counter that ReserveIdentifiers advances. From 0, a first reservation
                // of 10 stores 10 and returns 0.
                _connection.Execute("INSERT INTO DbSequences ( Field,  NumericValue) VALUES (@Field, @NumericValue);",
                    new DbValueRecord { Field = "VAHistoryRecord", NumericValue = 0 },
                    transaction);

                string insertStatement = "INSERT INTO DbValues ( Field,  TextValue) VALUES (@Field, @TextValue);";
                // InstanceUid is generated once, here; GetStoredChannels later returns it parsed
                // as a Guid.
                _connection.Execute(insertStatement,
                    new DbValueRecord { Field = "InstanceUid", TextValue = Guid.NewGuid().ToString() }, transaction);

                // MaintenanceId starts as a random GUID. UpdateMaintenanceId replaces it only when
                // the caller supplies the current value.
                _connection.Execute(insertStatement,
                    new DbValueRecord { Field = "MaintenanceId", TextValue = Guid.NewGuid().ToString() }, transaction);

                // SystemId is copied from the factory.
                _connection.Execute(insertStatement,
                    new DbValueRecord { Field = "SystemId", TextValue = dbFactory.SystemId }, transaction);
                 
                transaction.Commit();
            }
        }
        #endregion
    }
}
