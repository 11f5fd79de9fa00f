using CYNOTEC.Shared;
using DuckDB.NET.Data;
using IxriVex.DatabaseEngine.Infrastructure;

namespace DuckDB
{
    /// <summary>
    /// Opens the database over the DuckDB engine of DuckDB.NET. The handle keeps one connection
    /// open so the engine instance lives as long as this object; each CreateConnection opens
    /// another connection on the same instance.
    /// </summary>
    internal unsafe partial class Database
    {
        private readonly string m_connectionString;

        private readonly bool m_isInMemory;

        public Database(string path, bool readOnly)
        {
            m_isInMemory = string.IsNullOrEmpty(path);

            var builder = new DuckDBConnectionStringBuilder { DataSource = m_isInMemory ? ":memory:" : path };
            if (readOnly)
            {
                builder.AccessMode = DuckDBAccessMode.ReadOnly;
            }
            m_connectionString = builder.ConnectionString;

            var connection = new DuckDBConnection(m_connectionString);
            connection.Open();

            m_nativeDb = new DatabaseHandle();
            m_nativeDb.Attach(connection);
        }

        public virtual IConnection CreateConnection()
        {
            // An in-memory database is reached only through its own connection's duplicates.
            var connection = m_isInMemory ? m_nativeDb.Value.Duplicate() : new DuckDBConnection(m_connectionString);
            if (connection.State != System.Data.ConnectionState.Open)
            {
                connection.Open();
            }
            return new Connection(connection);
        }
    }
}
