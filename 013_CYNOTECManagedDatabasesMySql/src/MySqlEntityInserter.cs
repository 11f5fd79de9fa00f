/*
 * Configures the generic EntityInserter for MySQL. Parameters are named @p followed by a number,
 * table and column names are used as given without quoting, and batches are limited to 65535
 * parameters and 65535 rows. MySqlConnector's provider factory is supplied to the base class.
 */
using CYNOTECManagedDatabases.Data;
using System.Data.Common;
using MySqlConnector;
namespace CYNOTECManagedDatabases.MySql
{
    public class MySqlEntityInserter<T> : EntityInserter<T>
    {
        public MySqlEntityInserter() : base()
        {
            DatabaseOptions = new DatabaseOptions()
            {
                ParameterNameFunc = x => $"@p{x}",
                TableNameFunc = x => $"{x.TableName}",
                ColumnNameFunc = x => $"{x.ColumnName}",
                MaxParameters = 65535,
                MaxRows = 65535
            };
        }

        protected override DbProviderFactory GetDbProviderFactory()
        {
            return MySqlConnectorFactory.Instance;
        }
    }
}
