using System;
using DuckDB.NET.Data;

namespace CYNOTEC.Shared
{
    /// <summary>
    /// The other half of each handle: it owns the DuckDB.NET object that stands where the native
    /// engine object stood, and Release frees it together with the native pointer.
    /// </summary>
    public abstract class ManagedHandle<T> where T : class, IDisposable
    {
        private T m_value;

        public T Value => m_value;

        public void Attach(T value)
        {
            Release();
            m_value = value;
        }

        public void Release()
        {
            m_value?.Dispose();
            m_value = null;
            ReleasePointer();
        }

        protected abstract void ReleasePointer();
    }

    public unsafe partial class DatabaseHandle : ManagedHandle<DuckDBConnection>
    {
        protected override void ReleasePointer() => m_pValue = null;

        public static implicit operator bool(DatabaseHandle handle) => handle != null && (handle.Value != null || handle.m_pValue != null);
    }

    public unsafe partial class ConnectionHandle : ManagedHandle<DuckDBConnection>
    {
        protected override void ReleasePointer() => m_pValue = null;

        public static implicit operator bool(ConnectionHandle handle) => handle != null && (handle.Value != null || handle.m_pValue != null);
    }

    public unsafe partial class StatementHandle : ManagedHandle<DuckDBCommand>
    {
        protected override void ReleasePointer() => m_pValue = null;
    }

    public unsafe partial class ResultSetHandle : ManagedHandle<DuckDBDataReader>
    {
        protected override void ReleasePointer() => m_pValue = null;
    }

    public unsafe partial class AppenderHandle : ManagedHandle<DuckDBAppender>
    {
        protected override void ReleasePointer() => m_pValue = null;
    }
}
