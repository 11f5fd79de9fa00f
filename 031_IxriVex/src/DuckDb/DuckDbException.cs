using System;

namespace IxriVex.DuckDb
{
    /// <summary>
    /// Represents an exception is case of database error
    /// </summary>
    public class DuckDbException : Exception
    {
        public DuckDbException(string message) :
            base(message)
        {
        }

        /// <summary>
        /// Keeps the SQL text that failed, so callers can report the statement along with the
        /// engine error.
        /// </summary>
        public DuckDbException(string message, string sql) :
            base(message)
        {
            Sql = sql;
        }

        /// <summary>
        /// Gets Sql query
        /// </summary>
        public string Sql { get; }

        public DuckDbException(string message, Exception innerException) :
            base(message, innerException)
        {
        }
    }
}
