using System;
using System.Collections.Generic;

namespace IxriVex.DatabaseEngine.Infrastructure
{
    /// <summary>
    /// Value types that a result column can hold
    /// </summary>
    public enum ValueType
    {
        /// <summary>
        /// The numbers are set explicitly and leave gaps, so integer casts to and from this enum
        /// rely on these exact values; renumbering a member changes what an existing number means.
        /// </summary>
        Int32 = 1,
        Int64 = 2,
        Double = 3,
        Decimal = 4,
        Float = 5,
        String = 10,
        DateTime = 11,
        Guid = 13,
        Struct = 14,
        Array = 15,
        /// <summary>
        /// Box types sit in their own numeric block, apart from the scalar and composite kinds
        /// above.
        /// </summary>
        Box2D = 20,
        Box2DF = 21
    }

    /// <summary>
    /// Represents a composite type (STRUCT)
    /// </summary>
    public class Struct
    {
        public string Alias { get; set; }
        /// <summary>
        /// This starts as an empty dictionary, so a new Struct can take fields straight away. The
        /// public setter can still replace it with null.
        /// </summary>
        public Dictionary<string, object> Fields { get; set; } = new Dictionary<string, object>();
    }

    /// <summary>
    /// Represents a 2D bounding box (defined as a struct)
    /// </summary>
    public struct Box2D
    {
        /// <summary>
        /// Box2D is a mutable value type. Assigning or passing it copies all four fields, so
        /// changing a copy leaves the original unchanged. Nothing here requires MinX &lt;= MaxX or
        /// MinY &lt;= MaxY.
        /// </summary>
        public double MinX;
        public double MinY;
        public double MaxX;
        public double MaxY;
    }

    /// <summary>
    /// Represents a 2D bounding box with single-precision floats (defined as a struct)
    /// </summary>
    public struct Box2DF
    {
        /// <summary>
        /// Single-precision floats hold about 7 significant digits. For example, 16777217 cannot be
        /// stored exactly and becomes 16777216, so converting from Box2D can lose precision.
        /// </summary>
        public float MinX;
        public float MinY;
        public float MaxX;
        public float MaxY;
    }

    /// <summary>
    /// Defines the contract for a database connection.
    /// </summary>
    public interface IConnection : IDisposable
    {
        // Issue a COMMIT statement
        void Commit();
        // Roll back a transaction
        void Rollback();
        // Starts a new transaction
        void BeginTransaction();
        // Get the auto commit setting value
        bool IsAutoCommit();
        // Enable/Disable Auto commit
        void SetAutoCommit(bool autoCommit);
        // Is a transaction currently set
        bool IsTransactionStarted();
        // Interrupt a currently running query
        void Interrupt();
        // Creates a prepared statement
        IStatement Prepare(string sql);
        // Extracts a list of SQL statements from a SQL query string
        List<string> ExtractStatements(string sql);
        // Creates an appender for fast data ingestion
        IAppender CreateAppender(string schema, string table);

    }

    /// <summary>
    /// Defines the contract for a prepared statement.
    /// </summary>
    public interface IStatement : IDisposable
    {
        // Executes the prepared statement with the given set of values
        IResultSet Execute(object[] parameters = null);
        // Retrieve the error message from a failed statement
        string GetError();
        // Was the prepared statement successful?
        bool IsSucceeded();
    }

    /// <summary>
    /// Defines the contract for a query result set.
    /// </summary>
    public interface IResultSet : IDisposable
    {
        // Number of columns in result
        int GetColumnCount();
        // Fetches the next row of data from the result
        bool Read();
        // Reads an entire row and returns it as an object array
        object[] ReadRow();
        // Retrieve an integer value from the given column
        int? GetIntValue(int col);
        // Retrieve a long value from the given column
        long? GetLongValue(int col);
        // Retrieve a double value from the given column
        double? GetDoubleValue(int col);
        // Retrieve a string value from the given column
        string GetStringValue(int col);
        // Retrieve a human-readable string of the value of a cell
        string GetValueAsString(int col);
        // Returns true if the query was successful
        bool IsSucceeded();
        // Retrieve the error message from a failed query result
        string GetError();
        // Fetch a list of column names in the result set
        string[] GetFieldNames();
        // Fetch a list of column types for the result set
        ValueType[] GetFieldTypes();
    }

    /// <summary>
    /// Defines the contract for a row-oriented data appender.
    /// </summary>
    public interface IAppender : IDisposable
    {
        // Appends a row to the active table
        void AddRow(object[] values);
        // Flushes buffered values
        void Flush();
    }

    /// <summary>
    /// Defines the contract for a database instance.
    /// </summary>
    public interface IDatabase : IDisposable
    {
        /// <summary>
        /// Each call returns a new IConnection, which is IDisposable and must be disposed
        /// separately from the database.
        /// </summary>
        IConnection CreateConnection();
        long StorageVersion { get; }
    }

    /// <summary>
    /// Defines the contract for the database factory.
    /// </summary>
    public interface IDatabaseFactory
    {
        /// <summary>
        /// The readOnly flag is fixed when the database is obtained; the contract gives no way to
        /// change it on the returned IDatabase.
        /// </summary>
        IDatabase GetDatabase(string path, bool readOnly);
    }
}
