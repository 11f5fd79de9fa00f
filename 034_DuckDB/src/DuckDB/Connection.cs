using System.Collections.Generic;
using System.Text;
using CYNOTEC.Shared;
using DuckDB.NET.Data;
using IxriVex.DatabaseEngine.Infrastructure;

namespace DuckDB
{
    internal unsafe partial class Connection
    {
        public Connection(DuckDBConnection connection)
        {
            m_nativeConnection = new ConnectionHandle();
            m_nativeConnection.Attach(connection);
        }

        public virtual void BeginTransaction()
        {
            Run("BEGIN TRANSACTION");
            m_isTransactionStarted = true;
        }

        public virtual void Commit()
        {
            try
            {
                Run("COMMIT");
            }
            finally
            {
                // A failed commit ends the transaction in the engine as well.
                m_isTransactionStarted = false;
            }
        }

        public virtual void Rollback()
        {
            try
            {
                Run("ROLLBACK");
            }
            finally
            {
                m_isTransactionStarted = false;
            }
        }

        public virtual bool IsAutoCommit()
        {
            return !m_isTransactionStarted;
        }

        /// <summary>
        /// The engine commits every statement on its own unless a transaction is open, so turning
        /// auto commit off opens one and turning it on commits the open one.
        /// </summary>
        public virtual void SetAutoCommit(bool autoCommit)
        {
            if (autoCommit && m_isTransactionStarted)
            {
                Commit();
            }
            else if (!autoCommit && !m_isTransactionStarted)
            {
                BeginTransaction();
            }
        }

        public virtual void Interrupt()
        {
            m_nativeConnection.Value.NativeConnection.Interrupt();
        }

        public virtual IStatement Prepare(string sql)
        {
            return new Statement(m_nativeConnection.Value, sql);
        }

        /// <summary>
        /// Splits on semicolons outside quotes and line comments; empty statements are dropped.
        /// </summary>
        public virtual List<string> ExtractStatements(string sql)
        {
            var result = new List<string>();
            var current = new StringBuilder();
            var quote = '\0';

            for (var i = 0; i < sql.Length; i++)
            {
                var ch = sql[i];
                if (quote != '\0')
                {
                    current.Append(ch);
                    if (ch == quote)
                    {
                        quote = '\0';
                    }
                }
                else if (ch == '\'' || ch == '"')
                {
                    quote = ch;
                    current.Append(ch);
                }
                else if (ch == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n')
                    {
                        i++;
                    }
                }
                else if (ch == ';')
                {
                    AddStatement(result, current);
                }
                else
                {
                    current.Append(ch);
                }
            }

            AddStatement(result, current);
            return result;
        }

        public virtual IAppender CreateAppender(string schema, string table)
        {
            return new Appender(m_nativeConnection.Value, schema, table);
        }

        private static void AddStatement(List<string> statements, StringBuilder current)
        {
            var statement = current.ToString().Trim();
            if (statement.Length > 0)
            {
                statements.Add(statement);
            }
            current.Clear();
        }

        private void Run(string sql)
        {
            using (var command = m_nativeConnection.Value.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }
    }
}
