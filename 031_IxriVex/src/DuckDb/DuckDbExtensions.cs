using System;
using System.Collections.Generic;
using System.Linq;
using IxriVex.DatabaseEngine.Infrastructure;
using IxriVex.Serialization;

namespace IxriVex.DuckDb
{
    /// <summary>
    /// Provides extensions and helper methods
    /// </summary>
    public static class DuckDbExtensions
    {
        /// <summary>
        /// Writes result set to the array of strings
        /// </summary>
        /// <param name="resultSet">Result set</param>
        /// <returns>Enumerator providing array of strings</returns>
        public static IEnumerable<string[]> DebugResultSet(this IResultSet resultSet)
        {
            // A result set that did not succeed yields an empty sequence, with no header row
            // either.
            if (resultSet.IsSucceeded())
            {
                // The field names come first, so callers such as DuckDbConnection.Debug print a
                // header line before the data rows.
                yield return resultSet.GetFieldNames();

                while (true)
                {
                    // ReadRow returns null after the last row, which ends the loop; interpolation
                    // turns a null value into an empty string.
                    var row = resultSet.ReadRow();

                    if (row == null)
                        break;

                    yield return row.Select(x => $"{x}").ToArray();
                }
            }
        }
        /// <summary>
        /// Gets database size
        /// </summary>
        /// <returns>Database size</returns>
        public static DbSize QueryDbSize(this DuckDbConnection connection)
        {
            using (var resultSet = connection.Execute("PRAGMA database_size;"))
            {
                // Only the first row is read, and the return value of Read is not checked.
                resultSet.Read();

                var headers = resultSet.GetFieldNames();

                // Each column is found by name rather than position. Its text value goes through
                // Helpers.ParseSize, and the result is cast to long.
                var memory = (long)Helpers.ParseSize(resultSet.GetValueAsString(Array.IndexOf(headers, "memory_usage")));
                var size = (long)Helpers.ParseSize(resultSet.GetValueAsString(Array.IndexOf(headers, "database_size")));
                var wal = (long)Helpers.ParseSize(resultSet.GetValueAsString(Array.IndexOf(headers, "wal_size")));

                var limit = (long)Helpers.ParseSize(resultSet.GetValueAsString(Array.IndexOf(headers, "memory_limit")));
                
                return new DbSize(size, wal, memory, limit);
            }
        }

        /// <summary>
        /// Decimal maps to DOUBLE, and any value not listed falls back to TEXT, the same as String.
        /// </summary>
        public static string ToDuckDbDataType(this DataType dataType)
        {
            switch (dataType)
            {
                case DataType.String:
                {
                    return "TEXT";
                }
                case DataType.DateTime:
                {
                    return "DATETIME";
                }
                case DataType.Integer:
                {
                    return "INTEGER";
                }
                case DataType.Decimal:
                {
                    return "DOUBLE";
                }
                case DataType.Long:
                {
                    return "BIGINT";
                }
                case DataType.UUID:
                {
                    return "UUID";
                }
                default:
                {
                    return "TEXT";
                }
            }
        }
    }
}
