using System;
using System.Collections.Generic;
using System.Linq;
using IxriVex.Serialization;

namespace IxriVex
{
    /// <summary>
    /// Maps the fields of one file's stored schema to the SQL that reads them: "mt.Column" on the
    /// master table, "dt.Column" on the detail table, and the Value of the reference table for a
    /// reference field.
    /// </summary>
    public class TimeSeriesDbSchemaHelper
    {
        private readonly Dictionary<string, string> _fieldNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public TimeSeriesDbSchemaHelper(DbSchema schema)
        {
            Schema = schema;
            MasterTable = schema.Tables.First(x => string.Equals(x.Name, DbSchema.MasterTable.TableName, StringComparison.OrdinalIgnoreCase));
            DetailTable = schema.Tables.First(x => string.Equals(x.Name, DbSchema.DetailTable.TableName, StringComparison.OrdinalIgnoreCase));
            Fields = new Dictionary<string, DbField>(StringComparer.OrdinalIgnoreCase);

            foreach (var (table, alias) in new[] { (MasterTable, "mt"), (DetailTable, "dt") })
            {
                foreach (var field in table.Fields)
                {
                    Fields[field.Id] = field;
                    _fieldNames[field.Id] = field.IsReference
                        ? $"{GetReferenceTableName(table.Name, field.ColumnName)}.Value"
                        : $"{alias}.{field.ColumnName}";
                }
            }
        }

        public DbSchema Schema { get; }
        public DbTable MasterTable { get; }
        public DbTable DetailTable { get; }
        public Dictionary<string, DbField> Fields { get; }

        public static string GetReferenceTableName(string tableName, string columnName)
        {
            return $"{tableName}_{columnName}";
        }

        public bool TryGetFieldName(string fieldId, out string fieldName)
        {
            return _fieldNames.TryGetValue(fieldId, out fieldName);
        }

        public string GetFieldName(string fieldId)
        {
            return _fieldNames[fieldId];
        }
    }
}
