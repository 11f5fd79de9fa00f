/*
 * Keeps one row per data file in the DbFiles table, keyed by file id. Load reads every row ordered
 * by start time then id, and Save upserts a whole row, storing the data channels as JSON text.
 * Both lock the connection, so calls from different threads run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IxriVex.DuckDb;
using Newtonsoft.Json;

namespace IxriVex.IndexDb
{
    /// <summary>
    /// The folder's index of data files, kept in its own DuckDB file beside them.
    /// </summary>
    public class IndexDatabase : IDisposable
    {
        public const string FileName = "index.duckdb";

        private readonly DuckDbDatabase _database;
        private readonly DuckDbConnection _connection;

        public IndexDatabase(string folder)
        {
            _database = new DuckDbDatabase(Path.Combine(folder, FileName));
            _connection = _database.CreateConnection();
            // A fresh folder gets an empty table; an existing one keeps its rows.
            _connection.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS DbFiles (Id TEXT PRIMARY KEY, FileName TEXT NOT NULL, StartTime TIMESTAMP NOT NULL, Status INTEGER NOT NULL, DataChannels TEXT)");
        }

        public List<DbFileStoredIndex> Load()
        {
            lock (_connection)
            {
                return _connection.QueryList("SELECT Id, FileName, StartTime, Status, DataChannels FROM DbFiles ORDER BY StartTime, Id")
                    .Select(x => new DbFileStoredIndex
                    {
                        DatabaseFileId = (string)x[0],
                        FileName = (string)x[1],
                        StartTime = DateTime.SpecifyKind((DateTime)x[2], DateTimeKind.Utc),
                        DbFileStatus = (DbFileStatus)Convert.ToInt32(x[3]),
                        DataChannels = x[4] is string channels ? JsonConvert.DeserializeObject<List<string>>(channels) : new List<string>()
                    })
                    .ToList();
            }
        }

        public void Save(DbFileStoredIndex index)
        {
            lock (_connection)
            {
                // Replaces the whole row by primary key, so every save rewrites name, time, status
                // and channels together.
                _connection.ExecuteNonQuery("INSERT OR REPLACE INTO DbFiles VALUES (?1, ?2, ?3, ?4, ?5)",
                    new object[] { index.DatabaseFileId, index.FileName, index.StartTime, (int)index.DbFileStatus, JsonConvert.SerializeObject(index.DataChannels) });
            }
        }

        public void Dispose()
        {
            // The connection is closed before the database that created it.
            _connection.Dispose();
            _database.Dispose();
        }
    }
}
