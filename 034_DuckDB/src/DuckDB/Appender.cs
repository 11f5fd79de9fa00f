using System;
using CYNOTEC.Shared;
using DuckDB.NET.Data;

namespace DuckDB
{
    internal unsafe partial class Appender
    {
        private readonly DuckDBConnection m_connection;

        private readonly string m_schema;

        private readonly string m_table;

        public Appender(DuckDBConnection connection, string schema, string table)
        {
            m_connection = connection;
            m_schema = schema;
            m_table = table;
            m_nativeAppender = new AppenderHandle();
            m_nativeAppender.Attach(connection.CreateAppender(schema, table));
        }

        public virtual void AddRow(object[] values)
        {
            // After a Flush the next row opens a new appender on the same table.
            if (m_nativeAppender.Value == null)
            {
                m_nativeAppender.Attach(m_connection.CreateAppender(m_schema, m_table));
            }

            var row = m_nativeAppender.Value.CreateRow();
            foreach (var value in values)
            {
                switch (value)
                {
                    case null:
                    case DBNull _:
                        row.AppendNullValue();
                        break;
                    case string v:
                        row.AppendValue(v);
                        break;
                    case int v:
                        row.AppendValue(v);
                        break;
                    case long v:
                        row.AppendValue(v);
                        break;
                    case short v:
                        row.AppendValue(v);
                        break;
                    case double v:
                        row.AppendValue(v);
                        break;
                    case float v:
                        row.AppendValue(v);
                        break;
                    case decimal v:
                        row.AppendValue(v);
                        break;
                    case bool v:
                        row.AppendValue(v);
                        break;
                    case DateTime v:
                        row.AppendValue(v);
                        break;
                    case DateTimeOffset v:
                        row.AppendValue(v);
                        break;
                    case TimeSpan v:
                        row.AppendValue(v);
                        break;
                    case Guid v:
                        row.AppendValue(v);
                        break;
                    case byte[] v:
                        row.AppendValue(v);
                        break;
                    default:
                        throw new NotSupportedException($"Cannot append a value of type {value.GetType()}");
                }
            }
            row.EndRow();
        }

        /// <summary>
        /// Closing the appender writes its buffered rows to the table.
        /// </summary>
        public virtual void Flush()
        {
            m_nativeAppender.Release();
        }
    }
}
