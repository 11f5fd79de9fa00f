/*
 * Indexes a DataSchema for lookup by building one dictionary of tables keyed by name and one of
 * fields keyed by id, covering all tables.
 */
using System.Collections.Generic;

namespace IxriVex.Serialization
{
    public class DataSchemaHelper
    {
        /// <summary>
        /// Add throws on a repeated table name, or on a field id repeated anywhere in the schema;
        /// keys are compared case-sensitively.
        /// </summary>
        public DataSchemaHelper(DataSchema dataSchema)
        {
            var fields = new Dictionary<string, DataField>();
            var tables = new Dictionary<string, DataTable>();

            foreach (var table in dataSchema.Tables)
            {
                tables.Add(table.Name, table);

                foreach (var field in table.Fields)
                {
                    fields.Add(field.Id, field);
                }
            }

            Schema = dataSchema;
            Fields = fields;
            Tables = tables;
        }

        public Dictionary<string, DataField> Fields { get; }
        public Dictionary<string,DataTable> Tables { get; }
        public DataSchema Schema { get; }
    }
}
