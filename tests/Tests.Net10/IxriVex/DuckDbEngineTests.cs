/*
 * Tests the DuckDB-backed engine end to end against a real database file in the temp folder: the
 * storage version check on create and open, parameterised statements, transactions, the appender,
 * error reporting and statement splitting. Each test instance gets its own file path, and Dispose
 * removes that file and its write-ahead log afterwards.
 */
using System;
using System.IO;
using System.Linq;
using IxriVex.DatabaseEngine;
using IxriVex.DuckDb;
using Xunit;

namespace Tests.IxriVex
{
    /// <summary>
    /// The V64 engine over DuckDB.NET as 020's factory and 031's DuckDB wrapper use it.
    /// </summary>
    public class DuckDbEngineTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets a fresh GUID-named
        /// file that no other test touches.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), "ixrivex-" + Guid.NewGuid().ToString("N") + ".duckdb");

        public void Dispose()
        {
            // File.Delete does not throw for a missing file, so this cleanup also works when a
            // test never created the file or its log.
            File.Delete(_path);
            File.Delete(_path + ".wal");
        }

        [Fact]
        public void NewFileIsVersion64AndOldVersionsAreRefused()
        {
            // The using block releases the database before ReadDatabaseVersion reads the header
            // back from disk.
            using (var database = new DuckDbDatabase(_path))
            using (var connection = database.CreateConnection())
            {
                Assert.Equal(64, database.StorageVersion);
                connection.ExecuteNonQuery("CREATE TABLE t (Id BIGINT)");
            }
            Assert.Equal(64, DatabaseFactory.ReadDatabaseVersion(_path));

            var bytes = File.ReadAllBytes(_path);
            // Overwrites the eight bytes at offset 12 with 40; the next assertion shows that the
            // constructor reads this value as the storage version and refuses it.
            BitConverter.GetBytes(40L).CopyTo(bytes, 12);
            File.WriteAllBytes(_path, bytes);
            Assert.Equal("Unsupported database version 40", Assert.Throws<InvalidOperationException>(() => new DuckDbDatabase(_path)).Message);

            // A plain text file has no readable header, so the factory reports that no version
            // could be read at all, not that the version is unsupported.
            File.WriteAllText(_path, "not a database file");
            Assert.Equal("Failed to read database version", Assert.Throws<InvalidOperationException>(() => DatabaseFactory.OpenDatabase(_path)).Message);
        }

        [Fact]
        public void StatementsTransactionsAndAppenderWork()
        {
            using var database = new DuckDbDatabase(_path);
            using var connection = database.CreateConnection();

            connection.ExecuteNonQuery("CREATE TABLE t (Id BIGINT, Name TEXT, Time TIMESTAMP, Uid UUID)");
            var uid = Guid.NewGuid();
            Assert.Equal(1, connection.ExecuteNonQuery("INSERT INTO t VALUES (?1, ?2, ?3, ?4)", new object[] { 1L, "a", new DateTime(2024, 1, 2), uid }));

            // Disposed without a commit: the UPDATE below counts 3 rows and not 4, so row 2 does
            // not survive the transaction.
            using (var transaction = connection.BeginTransaction())
            {
                connection.ExecuteNonQuery("INSERT INTO t VALUES (?1, ?2, ?3, ?4)", new object[] { 2L, null, null, null });
            }
            using (var appender = connection.CreateAppender("t"))
            {
                appender.AddRow(3L, "c", new DateTime(2024, 1, 3), null);
                appender.Flush();
                // Added after Flush and never flushed explicitly; disposing the appender still
                // stores it, because the UPDATE below counts it.
                appender.AddRow(4L, "d", null, Guid.Empty);
            }

            Assert.Equal(3, connection.ExecuteNonQuery("UPDATE t SET Name = upper(Name) WHERE Id >= ?1", new object[] { 1L }));
            // Row 1 matches on uid, row 4 on Guid.Empty and on Id > 2, and row 3 on Id > 2 alone,
            // which gives 1, 3, 4.
            var rows = connection.QueryList("SELECT Id, Name, Time, Uid FROM t WHERE Uid IN (?1, ?2) OR Id > ?3 ORDER BY Id", new object[] { uid, Guid.Empty, 2L }).ToList();
            Assert.Equal(new object[] { 1L, 3L, 4L }, rows.Select(x => x[0]));
            Assert.Equal(new object[] { "A", new DateTime(2024, 1, 2), uid }, rows[0].Skip(1));
            Assert.Equal(new[] { "t" }, connection.GetTables());

            var error = Assert.Throws<DuckDbException>(() => connection.ExecuteNonQuery("SELEC 1"));
            Assert.Contains("syntax error", error.Message);
            Assert.Throws<DuckDbException>(() => connection.ExecuteNonQuery("INSERT INTO missing VALUES (1)"));
            // The semicolon inside the quotes and the one in the comment do not start new
            // statements, and the trailing semicolons are dropped.
            Assert.Equal(new[] { "SELECT 'a;b'", "SELECT 2" }, connection.ExtractStatements("SELECT 'a;b'; -- x;\nSELECT 2;"));
            Assert.True(connection.QueryDbSize().MemorySize > 0);
        }

        [Fact]
        public void ExecuteSimpleThrowsWhenTheSqlFailsToPrepareOrToRun()
        {
            using var database = new DuckDbDatabase(_path);
            using var connection = database.CreateConnection();

            connection.ExecuteSimple("CREATE TABLE u (Id BIGINT PRIMARY KEY)");
            connection.ExecuteSimple("INSERT INTO u VALUES (?1)", new object[] { 1L });
            Assert.Contains("syntax error", Assert.Throws<DuckDbException>(() => connection.ExecuteSimple("SELEC 1")).Message);
            // The duplicate primary key fails the second insert, and the exception keeps the
            // statement text in Sql; the count below stays at 1.
            Assert.Equal("INSERT INTO u VALUES (1)", Assert.Throws<DuckDbException>(() => connection.ExecuteSimple("INSERT INTO u VALUES (1)")).Sql);
            Assert.Equal(1L, connection.ExecuteScalar<long>("SELECT count(*) FROM u"));
        }

        [Fact]
        public void StatementOnATableMadeLaterRunsOnceTheTableExists()
        {
            using var database = new DuckDbDatabase(_path);
            using var connection = database.CreateConnection();

            Assert.Throws<DuckDbException>(() => connection.ExecuteNonQuery("INSERT INTO later VALUES (1)"));
            connection.ExecuteNonQuery("CREATE TABLE later (Id BIGINT)");
            // This is the same SQL text that failed above before the table existed; it must now
            // insert one row, so the earlier failure does not carry over.
            Assert.Equal(1, connection.ExecuteNonQuery("INSERT INTO later VALUES (1)"));
        }
    }
}
