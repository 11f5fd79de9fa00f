/*
 * Keeps one native database pointer and gives it up whenever it is replaced, disposed or
 * finalized. Attach first releases any pointer already held, then stores the new one;
 * op_MemberSelection returns that pointer, or null before any Attach, for calls into the native
 * database.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using DuckDB.Native;

namespace CYNOTEC.Shared
{
    public unsafe partial class DatabaseHandle : IDisposable
    {
        private IDatabase* m_pValue;

        public DatabaseHandle()
        {
            m_pValue = null;
        }

        public void Attach(IDatabase* pValue)
        {
            // Any pointer already held is released here before being replaced.
            Release();
            m_pValue = pValue;
        }

        [SpecialName]
        public IDatabase* op_MemberSelection()
        {
            return m_pValue;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // The same Release call serves disposal and finalization, so an undisposed handle
            // still frees its database.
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
            // Prevents the finalizer from starting before this explicit Dispose has completed.
            GC.KeepAlive(this);
        }

        ~DatabaseHandle()
        {
            Dispose(false);
        }
    }
}
