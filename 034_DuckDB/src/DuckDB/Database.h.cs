/*
 * Holds Transaction, a scope object over a Connection, and Database, which owns the native
 * database handle. A Transaction begins a transaction on construction; Commit forwards to the
 * connection, and Dispose or the finalizer rolls back only when the connection still reports an
 * open transaction. Database releases its native handle once on Dispose and always disposes the
 * handle afterwards; its finalizer releases directly.
 */
using System;
using System.Runtime.ExceptionServices;
using CYNOTEC.Shared;
using IxriVex.DatabaseEngine.Infrastructure;

namespace DuckDB
{

    internal class Transaction : IDisposable
    {
        private bool m_isDisposed;

        private Connection m_connection;

        public Transaction(Connection con)
        {
            m_isDisposed = false;
            // BeginTransaction runs before the field is assigned; if it throws, m_connection stays
            // null and the finalizer's rollback does nothing.
            con.BeginTransaction();
            m_connection = con;
        }

        public void Commit()
        {
            m_connection.Commit();
            GC.KeepAlive(this);
        }

        private void RollbackIfStarted()
        {
            if (m_connection != null && m_connection.IsTransactionStarted())
            {
                m_connection.Rollback();
            }
            // Clearing the reference makes any later call a no-op, so rollback is attempted at
            // most once.
            m_connection = null;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Guarded so that a second explicit Dispose does not attempt another rollback.
                if (!m_isDisposed)
                {
                    RollbackIfStarted();
                    m_isDisposed = true;
                }
            }
            else
            {
                // The finalizer path has no m_isDisposed check, but a null m_connection from an
                // earlier call still stops a rollback.
                RollbackIfStarted();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        ~Transaction()
        {
            Dispose(false);
        }
    }

    internal unsafe partial class Database : IDatabase
    {
        private bool m_isDisposed;

        private readonly DatabaseHandle m_nativeDb;

        /// <summary>
        /// Always reports the fixed storage version 64, the format this engine writes.
        /// </summary>
        public virtual long StorageVersion
        {
            get
            {
                return 64L;
            }
        }

        private void ReleaseNativeDatabase()
        {
            // Marked disposed before Release, so an exception from Release does not lead to a
            // second attempt through Dispose.
            m_isDisposed = true;
            if (m_nativeDb)
            {
                m_nativeDb.Release();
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
                        ReleaseNativeDatabase();
                    }
                }
                finally
                {
                    // Sits in finally so the DatabaseHandle is disposed whether or not
                    // ReleaseNativeDatabase succeeded.
                    m_nativeDb.Dispose();
                }
            }
            else
            {
                ReleaseNativeDatabase();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        ~Database()
        {
            Dispose(false);
        }
    }
}
