/*
 * Wraps a connection transaction in a disposable scope: construction begins it, and disposal rolls
 * back unless Commit or Rollback already ran.
 */
using System;
using IxriVex.DatabaseEngine.Infrastructure;

namespace IxriVex.DatabaseEngine
{
    public class Transaction : IDisposable
    {
        private readonly IConnection _connection;
        private bool _disposed;
        private bool? _result;

        public Transaction(IConnection connection)
        {
            _connection = connection;
            _connection.BeginTransaction();
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;

            // _result stays null when Commit throws, so disposal still rolls back; a second
            // Dispose returns early.
            if (!_result.HasValue)
            {
                Rollback();
            }
        }

        public void Commit()
        {
            _connection.Commit();
            _result = true;
        }

        public void Rollback()
        {
            _connection.Rollback();
            _result = false;
        }
    }
}
