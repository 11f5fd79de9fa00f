using DuckDB.NET.Data;

namespace CYNOTEC.Shared
{
    // The other halves of the handles: each one owns the DuckDB.NET object that stands where the
    // native engine object stood, and Release frees it.

    public unsafe partial class DatabaseHandle
    {
        private DuckDBConnection m_value;

        public DuckDBConnection Value => m_value;

        public void Attach(DuckDBConnection value)
        {
            Release();
            m_value = value;
        }

        public void Release()
        {
            m_value?.Dispose();
            m_value = null;
            m_pValue = null;
        }

        public static implicit operator bool(DatabaseHandle handle) => handle != null && (handle.m_value != null || handle.m_pValue != null);
    }

    public unsafe partial class ConnectionHandle
    {
        private DuckDBConnection m_value;

        public DuckDBConnection Value => m_value;

        public void Attach(DuckDBConnection value)
        {
            Release();
            m_value = value;
        }

        public void Release()
        {
            m_value?.Dispose();
            m_value = null;
            m_pValue = null;
        }

        public static implicit operator bool(ConnectionHandle handle) => handle != null && (handle.m_value != null || handle.m_pValue != null);
    }

    public unsafe partial class StatementHandle
    {
        private DuckDBCommand m_value;

        public DuckDBCommand Value => m_value;

        public void Attach(DuckDBCommand value)
        {
            Release();
            m_value = value;
        }

        public void Release()
        {
            m_value?.Dispose();
            m_value = null;
            m_pValue = null;
        }
    }

    public unsafe partial class ResultSetHandle
    {
        private DuckDBDataReader m_value;

        public DuckDBDataReader Value => m_value;

        public void Attach(DuckDBDataReader value)
        {
            Release();
            m_value = value;
        }

        public void Release()
        {
            m_value?.Dispose();
            m_value = null;
            m_pValue = null;
        }
    }

    public unsafe partial class AppenderHandle
    {
        private DuckDBAppender m_value;

        public DuckDBAppender Value => m_value;

        public void Attach(DuckDBAppender value)
        {
            Release();
            m_value = value;
        }

        public void Release()
        {
            m_value?.Dispose();
            m_value = null;
            m_pValue = null;
        }
    }
}
