/*
 * Builds and removes the VA history schema on an open connection. Clear drops the five tables.
 * Create builds them, taking column names from entity properties through nameof so they match what
 * Dapper maps, and then seeds the bookkeeping rows. These are the version row in DBDETAILS, a zero
 * counter in DbSequences that the repository's ReserveIdentifiers advances, and DbValues rows for
 * an instance id, a maintenance id and the factory's system id. Each step runs in one transaction;
 * Upgrade does nothing.
 */
using System;
using System.Data;
using Dapper;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.SqlClient
{
    public class SqlClientVAHistoryDatabaseInitializer : LoggableObject, IDatabaseInitializer
    {
        private readonly IDbConnection _connection;

        public SqlClientVAHistoryDatabaseInitializer(IDbConnection connection)
        {
            _connection = connection;
        }

        public void Upgrade()
        {
        }

        public void Clear()
        {
            // VAHistoryAssets holds a foreign key to Records. SQL Server refuses to drop a table
            // that is still referenced, so the assets table is dropped before Records.
            var sqlClear = @"DROP TABLE IF EXISTS DBDETAILS;" +
                           @"DROP TABLE IF EXISTS DbValues;" +
                           @"DROP TABLE IF EXISTS VAHistoryAssets;" +
                           @"DROP TABLE IF EXISTS Records;" +
                           @"DROP TABLE IF EXISTS DbSequences;";

            using (var trans = _connection.BeginTransaction())
            {
                _connection.Execute(sqlClear, new {}, trans);
                trans.Commit();
            }

        }


        public void Create(IDbFactory factory)
        {
            // The cast throws for any factory that is not a VAHistoryDbFactory. DbId,
            // RequiredVersion and SystemId are read from it.
            var f = (VAHistoryDbFactory)factory;

            // Records.Id is not an IDENTITY column, so every insert must supply the id;
            // ReserveIdentifiers hands out blocks of ids from the DbSequences counter. Deleting a
            // Records row removes its VAHistoryAssets rows through ON DELETE CASCADE.
            var sql = $@"

CREATE TABLE DBDETAILS (
    {nameof(DbDetails.DbId)} VARCHAR(100) PRIMARY KEY NOT NULL,
    {nameof(DbDetails.DbVersion)} INTEGER NOT NULL
); 

CREATE TABLE Records (
    {nameof(VAHistoryRecord.Id)} BIGINT PRIMARY KEY,
    {nameof(VAHistoryRecord.Value)} NVARCHAR(256),
    {nameof(VAHistoryRecord.NormValue)} NVARCHAR(256),
    {nameof(VAHistoryRecord.Attributes)} NVARCHAR(4000),
    {nameof(VAHistoryRecord.Time)} DOUBLE PRECISION,
    {nameof(VAHistoryRecord.X)}  FLOAT,
    {nameof(VAHistoryRecord.Y)}  FLOAT,
    {nameof(VAHistoryRecord.W)}  FLOAT,
    {nameof(VAHistoryRecord.H)}  FLOAT,
    {nameof(VAHistoryRecord.ChannelUid)} UNIQUEIDENTIFIER,
	{nameof(VAHistoryRecord.ChannelTitle)} NVARCHAR(256),
    {nameof(VAHistoryRecord.RecordType)} INTEGER
);

CREATE INDEX IX_Records_{nameof(VAHistoryRecord.Time)} ON Records ( {nameof(VAHistoryRecord.Time)} );
CREATE INDEX IX_Records_{nameof(VAHistoryRecord.RecordType)}_{nameof(VAHistoryRecord.ChannelUid)} ON Records ( {nameof(VAHistoryRecord.RecordType)}, {nameof(VAHistoryRecord.ChannelUid)});

CREATE TABLE DbSequences (
    {nameof(DbValueRecord.Field)} VARCHAR(256) PRIMARY KEY NOT NULL,
    {nameof(DbValueRecord.NumericValue)} INTEGER
);

CREATE TABLE DbValues (
    {nameof(DbValueRecord.Field)} VARCHAR(256) PRIMARY KEY NOT NULL,
    {nameof(DbValueRecord.TextValue)} TEXT
);

CREATE TABLE VAHistoryAssets (
    {nameof(VAHistoryAsset.VAHistoryRecord_Id)} BIGINT NOT NULL,
    {nameof(VAHistoryAsset.Tag)} NVARCHAR(256),
    {nameof(VAHistoryAsset.Color)} INTEGER,
    {nameof(VAHistoryAsset.Uid)} UNIQUEIDENTIFIER,
    FOREIGN KEY ({nameof(VAHistoryAsset.VAHistoryRecord_Id)})
    REFERENCES Records ({nameof(VAHistoryRecord.Id)})
    ON DELETE CASCADE
);

CREATE INDEX IX_VAHistoryAssets_{nameof(VAHistoryAsset.VAHistoryRecord_Id)} ON VAHistoryAssets ( {nameof(VAHistoryAsset.VAHistoryRecord_Id)} );
CREATE INDEX IX_VAHistoryAssets_{nameof(VAHistoryAsset.Uid)} ON VAHistoryAssets ( {nameof(VAHistoryAsset.Uid)} );
";

            var sqlInsertDbDetails =
                $@"INSERT INTO DBDETAILS ({nameof(DbDetails.DbId)}, {nameof(DbDetails.DbVersion)}) VALUES (@DbId, @DbVersion);";

            // The @ names are built with nameof so that Dapper binds them to the Field,
            // NumericValue and TextValue properties of the DbValueRecord passed in.
            var sqlInsertDbSeq =
                $@"INSERT INTO DbSequences ( {nameof(DbValueRecord.Field)},  {nameof(DbValueRecord.NumericValue)}) VALUES (@{nameof(DbValueRecord.Field)}, @{nameof(DbValueRecord.NumericValue)});";
            var sqlInsertDbValues =
                $@"INSERT INTO DbValues ( {nameof(DbValueRecord.Field)},  {nameof(DbValueRecord.TextValue)}) VALUES (@{nameof(DbValueRecord.Field)}, @{nameof(DbValueRecord.TextValue)});";

            // All the DDL and every seed row commit together. If a step throws, the transaction is
            // never committed.
            using (var trans = _connection.BeginTransaction())
            {
                _connection.Execute(sql, transaction: trans);
                _connection.Execute(sqlInsertDbDetails,
                    new DbDetails {DbId = f.DbId, DbVersion = f.RequiredVersion}, trans
                );
                // The counter starts at 0. The first ReserveIdentifiers call with amount 10 raises
                // it to 10 and returns 0 as the start of its block.
                _connection.Execute(sqlInsertDbSeq,
                    new DbValueRecord
                    {
                        Field = "VAHistoryRecord",
                        NumericValue = 0
                    }, trans
                );
                // Each Guid.NewGuid() call gives fresh text, so InstanceUid and MaintenanceId
                // start out different. UpdateMaintenanceId later compares against this
                // MaintenanceId row and replaces it.
                _connection.Execute(sqlInsertDbValues,
                    new DbValueRecord
                    {
                        Field = "InstanceUid",
                        TextValue = Guid.NewGuid().ToString(),
                    }, trans
                );
                _connection.Execute(sqlInsertDbValues,
                    new DbValueRecord
                    {
                        Field = "MaintenanceId",
                        TextValue = Guid.NewGuid().ToString(),
                    }, trans
                );
                _connection.Execute(sqlInsertDbValues,
                    new DbValueRecord
                    {
                        Field = "SystemId",
                        TextValue = f.SystemId,
                    }, trans
                );
                trans.Commit();
            }
        }
    }
}
