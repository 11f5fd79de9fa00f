/*
 * Configures the generic entity inserter for SQL Server. Parameters are named @p followed by the
 * index, and table and column names are used unquoted. The limits are 2097 parameters and 1000
 * rows, and the SqlClient provider factory is used.
 */
using System.Data.Common;
using System.Data.SqlClient;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.SqlClient
{
    public class SqlClientEntityInserter<T> : EntityInserter<T>
    {
        public SqlClientEntityInserter()
        {
            DatabaseOptions = new DatabaseOptions
            {
                // parameter name function:
                ParameterNameFunc = x => $"@p{x}",
                // functions to generate table and column name:
                TableNameFunc = x => $"{x.TableName}",
                ColumnNameFunc = x => $"{x.ColumnName}",
                MaxParameters = 2097,
                MaxRows = 1000
            };
        }

        protected override DbProviderFactory GetDbProviderFactory()
        {
            return SqlClientFactory.Instance;
        }
    }
}
