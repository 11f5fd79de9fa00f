using System;
using System.Collections.Generic;
using System.Linq;
using IxriVex.Serialization;

namespace IxriVex
{
    /// <summary>
    /// Lookups over the configured schema: its master and detail tables and all fields by id and
    /// by "Table.Alias". The detail lookup is null when the schema has no detail table.
    /// </summary>
    public class DbSchemaLookup
    {
        public DbSchemaLookup(DbSchema schema)
        {
            Schema = schema;
            MasterTableLookup = new DbTableLookup(GetTable(schema, DbSchema.MasterTable.TableName) ?? throw new TimeSeriesDbException("Schema has no master table"));
            var detailTable = GetTable(schema, DbSchema.DetailTable.TableName);
            DetailTableLookup = detailTable != null ? new DbTableLookup(detailTable) : null;
            FieldLookup = new DbFieldLookup(schema);
        }

        public DbSchema Schema { get; }
        public DbTableLookup MasterTableLookup { get; }
        public DbTableLookup DetailTableLookup { get; }
        public IReadOnlyDictionary<string, DbField> FieldLookup { get; }

        private static DbTable GetTable(DbSchema schema, string name)
        {
            return schema.Tables.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
