/*
 * Converts storage-side schema objects to client-side ones, table by table and field by field.
 * Column names, table names on fields, and constraint flags are dropped along the way.
 */
namespace IxriVex.Serialization
{
    public static class Extensions
    {
        /// <summary>
        /// Copies only the id, type, display name, alias and system flag.
        /// </summary>
        public static DataField ToDataField(this DbField dbField)
        {
            return new DataField()
            {
                Id = dbField.Id,
                DataType = dbField.DataType,
                DisplayName = dbField.DisplayName,
                Alias = dbField.Alias,
                IsSystem = dbField.IsSystem
            };
        }

        public static DataSchema ToDataSchema(this DbSchema dbSchema)
        {
            var dataSchema = new DataSchema();

            foreach (var table in dbSchema.Tables)
            {
                var dataTable = table.ToDataTable();
                dataSchema.Tables.Add(dataTable);
            }

            return dataSchema;
        }

        public static DataTable ToDataTable(this DbTable dbTable)
        {
            var dataTable = new DataTable()
            {
                Name = dbTable.Name,
                DisplayName = dbTable.DisplayName,
                Alias = dbTable.Alias
            };

            foreach (var field in dbTable.Fields)
            {
                // The storage data channel field, a text field, is replaced by DataSchema's
                // integer data channel field with its own id. Only the display name is carried
                // over; the alias is not.
                if (field.Id == DbSchema.MasterTable.DataChannelFieldId)
                {
                    var dataChannelField = DataSchema.GetDataChannelIdField();
                    dataChannelField.DisplayName = field.DisplayName;
                    dataTable.Fields.Add(dataChannelField);
                }
                else
                {
                    dataTable.Fields.Add(field.ToDataField());
                }
            }

            return dataTable;
        }
    }
}
