/*
 * Ties a DuckDB transaction to a using block: the constructor starts it at once, Commit or
 * Rollback ends it, and Dispose rolls back only when neither ran.
 */
using System;

namespace IxriVex.DuckDb
{
    /// <summary>
    /// Begins a transaction on the connection; disposing without Commit rolls it back.
    /// </summary>
    public class DuckDbTransaction : IDisposable
    {
        private readonly DuckDbConnection _connection;
        private bool _completed;

        public DuckDbTransaction(DuckDbConnection connection)
        {
            _connection = connection;
            _connection.StartTransaction();
        }

        public void Commit()
        {
            // Set before the connection call, so a commit that throws is not followed by a
            // rollback from Dispose.
            _completed = true;
            _connection.CommitTransaction();
        }

        public void Rollback()
        {
            _completed = true;
            _connection.RollbackTransaction();
        }

        public void Dispose()
        {
            if (!_completed)
            {
                Rollback();
            }
        }
    }
}
