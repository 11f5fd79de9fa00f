/*
 * Managed connection that owns a ConnectionHandle, tracks whether a transaction is open and tears
 * the native connection down once. Explicit disposal releases the native connection unless already
 * done, then disposes the handle; finalization releases it directly.
 */
using System;
using System.Runtime.ExceptionServices;
using CYNOTEC.Shared;
using IxriVex.DatabaseEngine.Infrastructure;

namespace DuckDB
{
    internal unsafe partial class Connection : IConnection
    {
        private bool m_isDisposed;

        private readonly ConnectionHandle m_nativeConnection;

        /// <summary>
        /// Read by IsTransactionStarted, which Transaction uses to decide whether to roll back.
        /// </summary>
        private bool m_isTransactionStarted;

        public virtual bool IsTransactionStarted()
        {
            return m_isTransactionStarted;
        }

        private void ReleaseNativeConnection()
        {
            // The flag is set before Release, so a Release that throws is not retried by a later
            // Dispose.
            m_isDisposed = true;
            // Release is called only when the handle's boolean test passes.
            if (m_nativeConnection)
            {
                m_nativeConnection.Release();
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (!m_isDisposed)
                    {
                        ReleaseNativeConnection();
                    }
                }
                finally
                {
                    // Runs even when ReleaseNativeConnection throws, so the handle is always
                    // disposed on the explicit path.
                    m_nativeConnection.Dispose();
                }
            }
            else
            {
                // The finalizer path skips the m_isDisposed check and calls the release helper
                // directly.
                ReleaseNativeConnection();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        ~Connection()
        {
            Dispose(false);
        }
    }
}
