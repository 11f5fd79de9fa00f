using System;
using System.Data.Common;
using System.Runtime.InteropServices;
using CYNOTEC.Shared;
using DuckDB.NET.Data;
using DuckDB.NET.Native;
using IxriVex.DatabaseEngine.Infrastructure;

namespace DuckDB
{
    internal unsafe partial class Statement
    {
        private readonly string m_error;

        private readonly DuckDBStatementType m_type;

        /// <summary>
        /// The SQL is prepared by the engine once to report its errors as the native statement
        /// did; executions run through the command with the values bound by position.
        /// </summary>
        public Statement(DuckDBConnection connection, string sql)
        {
            m_nativeStatement = new StatementHandle();

            var command = connection.CreateCommand();
            command.CommandText = sql;
            m_nativeStatement.Attach(command);

            if (NativeMethods.PreparedStatements.DuckDBPrepare(connection.NativeConnection, sql, out var prepared) == DuckDBState.Error)
            {
                m_error = NativeMethods.PreparedStatements.DuckDBPrepareError(prepared);
            }
            else
            {
                m_type = duckdb_prepared_statement_type(prepared.DangerousGetHandle());
            }
            prepared.Dispose();
        }

        public virtual IResultSet Execute(object[] parameters = null)
        {
            if (m_error != null)
            {
                return new ResultSet(m_error);
            }

            var command = m_nativeStatement.Value;
            command.Parameters.Clear();
            if (parameters != null)
            {
                foreach (var parameter in parameters)
                {
                    command.Parameters.Add(new DuckDBParameter(parameter));
                }
            }

            try
            {
                // A statement that changes rows answers with their count, as the engine does.
                if (m_type == DuckDBStatementType.Insert || m_type == DuckDBStatementType.Update || m_type == DuckDBStatementType.Delete)
                {
                    return new ResultSet(command.ExecuteNonQuery());
                }
                return new ResultSet(command.ExecuteReader());
            }
            catch (DbException e)
            {
                return new ResultSet(e.Message);
            }
        }

        [DllImport("duckdb", CallingConvention = CallingConvention.Cdecl)]
        private static extern DuckDBStatementType duckdb_prepared_statement_type(IntPtr statement);

        public virtual string GetError()
        {
            return m_error;
        }

        public virtual bool IsSucceeded()
        {
            return m_error == null;
        }
    }
}
