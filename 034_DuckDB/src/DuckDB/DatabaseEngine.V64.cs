/*
 * Managed result set that owns a ResultSetHandle and records disposal. Explicit Dispose sets the
 * flag and then disposes the handle in a finally block; the finalizer only sets the flag, leaving
 * native cleanup to the handle's own finalizer.
 */
using System;
using System.Runtime.ExceptionServices;
using CYNOTEC.Shared;
using IxriVex.DatabaseEngine.Infrastructure;

namespace DuckDB
{
    internal unsafe partial class ResultSet : IResultSet
    {
        private bool m_isDisposed;

        private readonly ResultSetHandle m_nativeResultSet;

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
                    // Disposing the handle is what releases the native result set; finally makes
                    // it unconditional.
                    m_nativeResultSet.Dispose();
                }
            }
            else
            {
                // The handle is not touched during finalization because it may already have been
                // finalized.
                m_isDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        ~ResultSet()
        {
            Dispose(false);
        }
    }
}
