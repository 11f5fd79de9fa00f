/*
 * Builds a DatabaseQueryViewModel's column definitions from a table's fields, choosing numeric,
 * text or date definitions according to the field's data type. Initialize skips system fields and
 * never stops at a bad field. It gathers every field that fails into invalidFields, which is
 * always a new list and is empty when all fields succeed.
 */
using System;
using System.Collections.Generic;
using IxriVex.Serialization;

namespace CSM.Application.Components.TimeSeriesDatabases
{
    public class DatabaseQueryColumnsInitializer
    {
        private static readonly Dictionary<IxriVex.Serialization.DataType, DatabaseQueryNumericColumnType> NumericColumnTypes =
            new Dictionary<IxriVex.Serialization.DataType, DatabaseQueryNumericColumnType>()
            {
                { IxriVex.Serialization.DataType.Int, DatabaseQueryNumericColumnType.Integer },
                { IxriVex.Serialization.DataType.Long, DatabaseQueryNumericColumnType.Long },
                { IxriVex.Serialization.DataType.Double, DatabaseQueryNumericColumnType.Double },
            };

        public static void Initialize(DatabaseQueryViewModel databaseQuery, DataTable table, out List<DataField> invalidFields)
        {
            invalidFields = new List<DataField>();

            foreach (var field in table.Fields)
            {
                // The try covers the IsSystem check, the creation and the add, so a null field or
                // an unsupported type ends up in invalidFields. Columns added earlier stay in the
                // query.
                try
                {
                    if (field.IsSystem)
                    {
                        continue;
                    }

                    databaseQuery.AddColumnDefinition(CreateColumnDefinition(field));
                }
                catch
                {
                    invalidFields.Add(field);
                }
            }
        }

        private static DatabaseQueryColumnDefinition CreateColumnDefinition(DataField field)
        {
            if (field == null)
            {
                throw new ArgumentNullException(nameof(field));
            }

            // Each numeric case gets its Type from NumericColumnTypes, which has an entry for
            // every one of these three types. Any other DataType throws ArgumentException, and
            // Initialize records that field as invalid.
            switch (field.DataType)
            {
                case DataType.Int:
                case DataType.Long:
                case DataType.Double:
                    return new DatabaseQueryNumericColumnDefinition()
                    {
                        Name = field.Id,
                        Title = field.DisplayName,
                        Type = NumericColumnTypes[field.DataType],
                    };

                case DataType.String:
                    return new DatabaseQueryTextColumnDefinition()
                    {
                        Name = field.Id,
                        Title = field.DisplayName,
                    };

                case DataType.DateTime:
                    return new DatabaseQueryDateColumnDefinition()
                    {
                        Name = field.Id,
                        Title = field.DisplayName,
                    };

                default:
                    throw new ArgumentException($"{nameof(field)} has unknown {nameof(field.DataType)} ({field.DataType})");
            }
        }
    }
}
