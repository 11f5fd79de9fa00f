using Managed.Common;
using Managed.Common.Logging;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxriVex.DatabaseEngine;
using IxriVex.DatabaseEngine.Infrastructure;

namespace IxriVex.DuckDb
{
    /// <summary>
    /// Represents a connection to a DuckDb database
    /// </summary>
    public class DuckDbConnection : IDisposable
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IConnection _nativeConnection;
        private bool _disposed;
        /// <summary>
        /// Prepared statements are cached by exact SQL text, so two strings that differ only in
        /// whitespace get separate entries. The connection owns every cached statement and disposes
        /// it.
        /// </summary>
        private readonly Dictionary<string, IStatement> _statements = new Dictionary<string, IStatement>();

        /// <summary>
        /// Creates a new <see cref="DuckDbConnection" /> instance
        /// </summary>
        /// <param name="nativeConnection">Native database's connection</param>
        public DuckDbConnection(IConnection nativeConnection)
        {
            _nativeConnection = nativeConnection;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Logger.Trace("");

            // A second Dispose call does nothing, so the native connection is released only once.
            if (_disposed)
                return;

            _disposed = true;

            ClearStatements();

            _nativeConnection?.Dispose();
        }

        /// <summary>
        /// Creates a new <see cref="DuckDbTransaction" />
        /// </summary>
        /// <returns><see cref="DuckDbTransaction" /> instance</returns>
        public DuckDbTransaction BeginTransaction()
        {
            Logger.Trace("");
            CheckDisposed();

            return new DuckDbTransaction(this);
        }

        /// <summary>
        /// Clears command cache
        /// </summary>
        public void ClearStatements()
        {
            Logger.Trace("");

            // The values are copied and the cache is cleared before disposing, so a statement that
            // throws on dispose leaves no disposed entry behind in the cache.
            var statements = _statements.Values.ToArray();
            _statements.Clear();

            foreach (var statement in statements)
                statement.Dispose();
        }

        /// <summary>
        /// Creates <see cref="DuckDbAppender" /> instance
        /// </summary>
        /// <param name="table">Table name</param>
        /// <param name="schema">Table schema. Default: main</param>
        /// <returns></returns>
        public DuckDbAppender CreateAppender(string table, string schema = "main") =>
            new DuckDbAppender(this, _nativeConnection.CreateAppender(schema, table), table, schema);

        /// <summary>
        /// Writes the data returned by SQL query to the string
        /// </summary>
        /// <param name="sql">Sql</param>
        /// <param name="parameters">Sql parameters</param>
        /// <returns></returns>
        public string Debug(string sql, object[] parameters = default)
        {
            Logger.Debug(sql);

            if (parameters != null)
                Logger.Debug(string.Join(", ", parameters));

            using (var resultSet = Execute(sql, parameters))
            {
                var result = string.Join(Environment.NewLine,
                    resultSet.DebugResultSet().Select(x => string.Join(", ", x)));

                Logger.Debug(result);
                return result;
            }
        }

        /// <summary>
        /// Creates <see cref="IResultSet" /> and execute sql query
        /// </summary>
        /// <param name="sql">Sql</param>
        /// <param name="parameters">Sql parameters</param>
        /// <returns>Enumerator providing rows</returns>
        public IResultSet Execute(string sql, object[] parameters = default)
        {
            using (Logger.LogDuration(LogLevel.Trace, sql))
            {
                Logger.Trace(() => "Sql: " + sql);
                Logger.Trace(() => "Parameters: " + string.Join(", ", parameters ?? Enumerable.Empty<object>()));

                // The first call with a given SQL prepares and caches the statement. Later calls
                // reuse it with new parameters.
                if (!_statements.TryGetValue(sql, out var statement))
                {
                    statement = _nativeConnection.Prepare(sql);

                    // A statement that fails to prepare is disposed and not cached, so a later call
                    // with the same SQL prepares it again.
                    if (statement.IsSucceeded())
                        _statements[sql] = statement;
                }

                if (!statement.IsSucceeded())
                    using (statement)
                        throw new DuckDbException(statement.GetError());

                var resultSet = statement.Execute(parameters);

                if (resultSet.IsSucceeded())
                    return resultSet;

                // A failed result set is disposed before the exception leaves the method. On
                // success the caller owns the result set and must dispose it.
                using (resultSet)
                    throw new DuckDbException(resultSet.GetError(), sql);
            }
        }

        /// <summary>
        /// Executes a SQL statement against a connection object
        /// </summary>
        /// <param name="sql">Sql</param>
        /// <param name="parameters">Sql parameters</param>
        /// <returns>The number of rows affected</returns>
        public int ExecuteNonQuery(string sql, object[] parameters = default)
        {
            Logger.Trace("");

            using (var resultSet = Execute(sql, parameters))
            {
                // With no rows or no columns the count is 0. Otherwise the first column of the
                // first row is taken as the count, when it is Int32 or Int64.
                if (!resultSet.Read())
                    return 0;

                var fieldType = resultSet.GetFieldTypes();

                if (!fieldType.Any())
                    return 0;

                switch (fieldType[0])
                {
                    case DatabaseEngine.Infrastructure.ValueType.Int32:

                        return resultSet.GetIntValue(0) ?? 0;

                    case DatabaseEngine.Infrastructure.ValueType.Int64:

                        // A count above int.MaxValue wraps under the unchecked cast. For example,
                        // 2147483648 becomes -2147483648.
                        return (int)(resultSet.GetLongValue(0) ?? 0);

                    default:

                        return 0;
                }
            }
        }

        /// <summary>
        /// Executes the query, and returns the first column of the first row in the result set returned by the query
        /// </summary>
        /// <typeparam name="T">The type of result to return</typeparam>
        /// <param name="sql">Sql</param>
        /// <param name="parameters">Sql parameters</param>
        /// <returns>The first column of the first row in the result set</returns>
        public T ExecuteScalar<T>(string sql, object[] parameters = default)
        {
            Logger.Trace("");
            // An empty result or a null first column gives null, and unboxing that to a
            // non-nullable T throws.
            return (T)QueryList(sql, parameters).FirstOrDefault()?.FirstOrDefault();
        }

        /// <summary>
        /// Creates <see cref="IResultSet" /> and execute sql query without reading result
        /// </summary>
        /// <param name="sql">Sql</param>
        /// <param name="parameters">Sql parameters</param>
        public void ExecuteSimple(string sql, object[] parameters = default)
        {
            Logger.Trace(() => "Sql: " + sql);
            Logger.Trace(() => "Parameters: " + string.Join(", ", parameters ?? Enumerable.Empty<object>()));

            // This bypasses the statement cache. The statement is prepared and disposed on every
            // call; a failure to prepare or to run it throws, as in Execute.
            using (var statement = _nativeConnection.Prepare(sql))
            {
                if (!statement.IsSucceeded())
                    throw new DuckDbException(statement.GetError());

                using (var resultSet = statement.Execute(parameters))
                {
                    if (!resultSet.IsSucceeded())
                        throw new DuckDbException(resultSet.GetError(), sql);

                    // Only one row is read. The rest of the result is dropped when the result set is
                    // disposed.
                    resultSet.ReadRow();
                }
            }
        }

        /// <summary>
        /// Splits provided SQL into individual statements
        /// </summary>
        /// <param name="sql">Sql</param>
        /// <returns></returns>
        public string[] ExtractStatements(string sql) => _nativeConnection.ExtractStatements(sql).ToArray();

        /// <summary>
        /// Gets tables
        /// </summary>
        /// <returns>Name of tables</returns>
        public string[] GetTables()
        {
            Logger.Trace("");
            // Each item is the same shared result set moved to the next row, so the value must be
            // read inside the Select before the next row is taken.
            return QueryResultSet("SELECT table_name FROM information_schema.tables;").Select(x => x.GetStringValue(0))
                .ToArray();
        }

        /// <summary>
        /// Executes a SQL statement and returns a list of arrays of objects
        /// </summary>
        /// <param name="sql">Sql</param>
        /// <param name="parameters">Sql parameters</param>
        /// <returns>An enumerator over a sequence of instances</returns>
        public IEnumerable<object[]> QueryList(string sql, object[] parameters = default)
        {
            Logger.Trace("");

            // The query runs only when enumeration starts. The result set stays open until
            // enumeration ends or the enumerator is disposed.
            using (var resultSet = Execute(sql, parameters))
                while (true)
                {
                    var row = resultSet.ReadRow();

                    if (row == null)
                        break;

                    yield return row;
                }
        }

        /// <summary>
        /// Executes a SQL statement and returns result set
        /// </summary>
        /// <param name="sql">Sql</param>
        /// <param name="parameters">Sql parameters</param>
        /// <returns>An enumerator over a sequence of instances</returns>
        public IEnumerable<IResultSet> QueryResultSet(string sql, object[] parameters = default)
        {
            Logger.Trace("");

            // The same IResultSet instance is yielded for every row. Callers must read each row
            // before asking for the next one and must not keep a reference to it.
            using (var resultSet = Execute(sql, parameters))
                while (resultSet.Read())
                    yield return resultSet;
        }

        private void CheckDisposed()
        {
            if (_disposed)
                throw new ObjectDisposedException(nameof(DuckDbConnection));
        }

        internal void StartTransaction()
        {
            Logger.Trace("");
            CheckDisposed();

            // Transaction control passes straight to the native connection, so only one
            // transaction at a time can exist per connection.
            _nativeConnection.BeginTransaction();
        }

        internal void RollbackTransaction()
        {
            Logger.Trace("");
            CheckDisposed();

            _nativeConnection.Rollback();
        }

        internal void CommitTransaction()
        {
            Logger.Trace("");
            CheckDisposed();

            _nativeConnection.Commit();
        }
    }
}
