/*
 * Configures the generic entity inserter for PostgreSQL. Parameters are named @p followed by an
 * index, table and column names come straight from the mapping metadata, and Npgsql's factory
 * supplies the provider objects.
 */
using System.Data.Common;
using CYNOTECManagedDatabases.Data;
using Npgsql;

namespace CYNOTECManagedDatabases.Postgres
{
    public class PostgresEntityInserter<T> : EntityInserter<T> 
    {
        public PostgresEntityInserter(): base()
        {
            DatabaseOptions = new DatabaseOptions
            {
                ParameterNameFunc = x => string.Format("@p{0}", x),
                TableNameFunc = x=> x.TableName,
                ColumnNameFunc = x => x.ColumnName,
                MaxParameters = 32767,
                MaxRows = 32767
            };
        }
        protected override DbProviderFactory GetDbProviderFactory()
        {
            return NpgsqlFactory.Instance;
        }
    }
}
