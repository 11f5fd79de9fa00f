/*
 * Managed appender that owns an AppenderHandle and marks itself disposed. Explicit disposal
 * disposes the handle; finalization only sets the flag and leaves the handle to its own finalizer.
 */
using System;
using System.Runtime.ExceptionServices;
using CYNOTEC.Shared;
using IxriVex.DatabaseEngine.Infrastructure;

namespace DuckDB
{
    internal unsafe partial class Appender : IAppender
    {
        private bool m_isDisposed;

        private readonly AppenderHandle m_nativeAppender;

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
                    // In finally, so the handle is disposed even if the block above throws.
                    m_nativeAppender.Dispose();
                }
            }
            else
            {
                // Other managed objects may already be finalized here, so the handle is not
                // touched.
                m_isDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        ~Appender()
        {
            Dispose(false);
        }
    }
}
