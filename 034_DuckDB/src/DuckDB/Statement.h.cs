/*
 * Managed statement that owns a StatementHandle. Explicit Dispose flags the object and disposes
 * the handle in a finally block; the finalizer only flags it, since the handle has its own
 * finalizer that releases the native statement.
 */
using System;
using System.Runtime.ExceptionServices;
using CYNOTEC.Shared;
using IxriVex.DatabaseEngine.Infrastructure;

namespace DuckDB
{
    internal unsafe partial class Statement : IStatement
    {
        private bool m_isDisposed;

        private readonly StatementHandle m_nativeStatement;

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (!m_isDisposed)
                    {
                        m_isDisposed = true;
                    }
                }
                finally
                {
                    // Runs in finally, so the native statement is released even if the flag update
                    // throws.
                    m_nativeStatement.Dispose();
                }
            }
            else
            {
                // No handle access from the finalizer, where the handle may already be gone.
                m_isDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        ~Statement()
        {
            Dispose(false);
        }
    }
}
