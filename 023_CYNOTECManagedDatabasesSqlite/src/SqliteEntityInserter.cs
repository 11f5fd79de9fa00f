/*
 * Sets up the generic entity inserter for SQLite. Parameter names are @p followed by the value the
 * base supplies, table and column names pass through as given, each statement holds at most 99
 * parameters and one row, and the provider is SQLiteFactory.Instance.
 */
using System.Data.Common;
using CYNOTECManagedDatabases.Data;
using System.Data.SQLite;

namespace CYNOTECManagedDatabases.Sqlite
{
    public class SqliteEntityInserter<T> : EntityInserter<T>
    {
        public SqliteEntityInserter()
        {
            DatabaseOptions = new DatabaseOptions
            {
                ParameterNameFunc = x => $"@p{x}",
                TableNameFunc = x => x.TableName,
                ColumnNameFunc = x => x.ColumnName,
                MaxParameters = 99,
                MaxRows = 1
            };
        }

        protected override DbProviderFactory GetDbProviderFactory()
        {
            return SQLiteFactory.Instance;
        }
    }
}
