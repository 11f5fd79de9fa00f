/*
 * Keeps one native connection pointer and gives it up whenever it is replaced, disposed or
 * finalized. Attach releases the previous pointer before storing the new one, and
 * op_MemberSelection exposes the current pointer, which stays null until Attach is called.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using DuckDB.Native;

namespace CYNOTEC.Shared
{
    public unsafe partial class ConnectionHandle : IDisposable
    {
        private IConnection* m_pValue;

        public ConnectionHandle()
        {
            m_pValue = null;
        }

        public void Attach(IConnection* pValue)
        {
            // Releasing first means attaching twice gives up the first connection rather than
            // dropping it.
            Release();
            m_pValue = pValue;
        }

        [SpecialName]
        public IConnection* op_MemberSelection()
        {
            return m_pValue;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Explicit disposal and finalization both call Release, so the pointer is freed on
            // either path.
            if (disposing)
            {
                Release();
            }
            else
            {
                Release();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            // Holds the handle alive until Dispose has returned, keeping the finalizer from
            // running concurrently.
            GC.KeepAlive(this);
        }

        ~ConnectionHandle()
        {
            Dispose(false);
        }
    }
}
