/*
 * Forwards each call unchanged to the native appender of one table; Dispose releases only that
 * appender and leaves the connection open. Table and Schema are kept for callers and play no part
 * in the forwarding.
 */
using System;
using IxriVex.DatabaseEngine.Infrastructure;

namespace IxriVex.DuckDb
{
    /// <summary>
    /// Appends whole rows, in the table's column order, to one table.
    /// </summary>
    public class DuckDbAppender : IDisposable
    {
        private readonly DuckDbConnection _connection;
        private readonly IAppender _nativeAppender;

        public DuckDbAppender(DuckDbConnection connection, IAppender nativeAppender, string table, string schema)
        {
            _connection = connection;
            _nativeAppender = nativeAppender;
            Table = table;
            Schema = schema;
        }

        public string Table { get; }
        public string Schema { get; }

        public void AddRow(params object[] values) => _nativeAppender.AddRow(values);

        public void Flush() => _nativeAppender.Flush();

        public void Dispose() => _nativeAppender.Dispose();
    }
}
