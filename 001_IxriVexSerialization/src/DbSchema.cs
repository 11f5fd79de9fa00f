/*
 * Storage-side schema: an ordered list of tables with a version, plus helpers to compare, copy,
 * merge and normalize schemas and to build the built-in master and detail tables. Clone and Merge
 * copy every table and field, so their results share no table or field objects with their inputs.
 * Validate, by contrast, changes the schema in place to fill in missing aliases and tidy column
 * names. Equality is checked two ways: AreEqual walks tables and fields by position, and Equals
 * compares JSON text.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxriVex.Serialization
{
    public class DbSchema
    {
        /// <summary>
        /// The setter is private, so only Clone and Merge replace the list; the factory methods'
        /// "Tables = { ... }" initializer adds to the existing list instead.
        /// </summary>
        public List<DbTable> Tables { get; private set; } = new List<DbTable>();

        public DbSchema()
        {

        }

        /// <summary>
        /// Adds the given tables by reference, not as copies, in enumeration order.
        /// </summary>
        public DbSchema(IEnumerable<DbTable> tables)
        {
            foreach (var table in tables)
            {
                Tables.Add(table);
            }
        }

        public int Version { get; set; }

        /// <summary>
        /// Returns true for the same reference or when both are null, and false when only one is
        /// null. Otherwise the versions, the table counts and each pair of tables at the same
        /// position must match, so the same tables in a different order count as unequal.
        /// </summary>
        public static bool AreEqual(DbSchema schema1, DbSchema schema2)
        {
            if (ReferenceEquals(schema1, schema2))
            {
                return true;
            }

            if (schema1 is null || schema2 is null)
            {
                return false;
            }

            if (schema1.Version != schema2.Version)
            {
                return false;
            }

            // The null-conditional counts make a null list differ from any non-null one, while two
            // null lists go on to the final true.
            if (schema1.Tables?.Count != schema2.Tables?.Count)
            {
                return false;
            }

            if (schema1.Tables != null && schema2.Tables != null)
            {
                // Uses DbTable.Equals, which also compares fields by position.
                for (int x = 0; x < schema1.Tables.Count; x++)
                {
                    if (!schema1.Tables[x].Equals(schema2.Tables[x]))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Deep copy: each table and each of its fields is cloned; a null Tables list stays null.
        /// </summary>
        public DbSchema Clone()
        {
            return new DbSchema()
            {
                Version = Version,
                Tables = Tables?.Select(x => x.Clone()).ToList()
            };
        }

        /// <summary>
        /// Serializes both schemas with default settings, nulls included, and compares the text.
        /// Every serialized property must therefore match, including Version and the order of
        /// tables and fields.
        /// </summary>
        public bool Equals(DbSchema other)
        {
            string serialized1 = Serializer.Serialize(this, Formatting.None);
            string serialized2 = Serializer.Serialize(other, Formatting.None);
            return serialized1 == serialized2;
        }

        /// <summary>
        /// Builds new master and details tables on each call, in that order; Version stays 0.
        /// </summary>
        public static DbSchema GetDefaultEffectiveSchema()
        {
            return new DbSchema()
            {
                Tables =
                {
                    GetDefaultMasterTable(),
                    GetDefaultDetailsTable()
                }
            };
        }

        /// <summary>
        /// Like GetDefaultEffectiveSchema, but with only the master table.
        /// </summary>
        public static DbSchema GetDefaultSchema()
        {
            return new DbSchema()
            {
                Tables =
                {
                    GetDefaultMasterTable()
                }
            };
        }

        /// <summary>
        /// Matches the two built-in table names ignoring case, so "record" returns the full default
        /// master table.
        /// </summary>
        public static DbTable GetDefaultTable(string tableName)
        {
            if (String.Equals(MasterTable.TableName, tableName, StringComparison.OrdinalIgnoreCase))
            {
                return GetDefaultMasterTable();
            }
            else if (String.Equals(DetailTable.TableName, tableName, StringComparison.OrdinalIgnoreCase))
            {
                return GetDefaultDetailsTable();
            }

            // Any other name yields a table with no fields, whose name, alias and display name are
            // all the given name.
            return new DbTable()
            {
                Name = tableName,
                Alias = tableName,
                DisplayName = tableName,
            };
        }

        /// <summary>
        /// Fixed ids for the built-in detail table's fields, used by GetDefaultDetailsTable.
        /// </summary>
        public static class DetailTable
        {
            public const string TableName = "RecordDetail";
            public const string TimeFieldId = "21D6E5F4-9E8A-441B-99A8-02A9891FAAFA";
            public const string IdFieldId = "05BBA2EE-556B-4AF5-86EB-76B3F9DA3583";
            public const string MasterRecordIdFieldId = "9F7DE4C4-8471-4CD2-A914-BFE534130C14";
        }

        /// <summary>
        /// Fixed ids for the built-in master table's fields, used by GetDefaultMasterTable.
        /// </summary>
        public static class MasterTable
        {
            public const string TableName = "Record";
            public const string IdFieldId = "A6A606EB-17DD-479C-9234-939A5E747615";
            public const string StartTimeFieldId = "DD022F56-FF98-452A-851C-6D262EF2E0FD";
            public const string EndTimeFieldId = "49B2AA60-714B-4F1C-B476-3F60861A065D";
            /// <summary>
            /// This id differs from DataSchema.MasterTable.DataChannelIdFieldId; ToDataTable swaps
            /// a field with this id for the client-side data channel field.
            /// </summary>
            public const string DataChannelFieldId = "F56C317C-3F74-40CC-95EA-68E4784E3F58";
        }

        /// <summary>
        /// Returns a new schema: a clone of schema1 with schema2's tables folded in. Neither input
        /// is changed, Version comes from schema1, and both arguments must be non-null.
        /// </summary>
        public static DbSchema Merge(DbSchema schema1, DbSchema schema2)
        {
            var mergedSchema = schema1.Clone();

            if (schema2.Tables == null)
            {
                return mergedSchema;
            }

            // Clone keeps a null list null, so a list is created here before any table can be
            // appended.
            if (mergedSchema.Tables == null)
            {
                mergedSchema.Tables = new List<DbTable>();
            }

            foreach (var table2 in schema2.Tables)
            {
                // Names match ignoring case; SingleOrDefault throws if the merged list already
                // holds two tables whose names match in that way.
                var table1 = mergedSchema.Tables.SingleOrDefault(x => String.Equals(x.Name, table2.Name, StringComparison.OrdinalIgnoreCase));

                if (table1 == null)
                {
                    // A table found only in schema2 is appended as a copy, after schema1's tables.
                    mergedSchema.Tables.Add(table2.Clone());
                    continue;
                }

                // A matched table keeps its position and its name; DbTable.Merge decides how the
                // display name, alias and fields are replaced.
                table1.Merge(table2);
            }

            return mergedSchema;
        }

        /// <summary>
        /// Allows us to modify a proposed alias so that it is unique against the fieldNames.  The simple
        /// approach is to add a number to the end. However, we may have some fields called 'Field1', 'Field2',
        /// etc. So add numbers until you find one that isn't there. 
        /// </summary>
        /// <param name="proposedAlias">Proposed Alias</param>
        /// <param name="takenAliases">Existing Aliases</param>
        /// <returns></returns>
        public static string NextFieldAlias(string proposedAlias, IEnumerable<string> takenAliases)
        {
            // Comparison ignores case, so "field1" in the taken list blocks "Field1".
            HashSet<string> fieldAliases = new HashSet<string>(takenAliases, StringComparer.OrdinalIgnoreCase);

            int fieldNumber = 0;
            // Example: with proposed "Speed" and "Speed" and "Field1" taken, the loop tries Field1
            // and then Field2, and returns "Field2". A null proposal starts at "Field1", and if
            // that is taken the loop goes on from Field2.
            proposedAlias = proposedAlias ?? $"Field{++fieldNumber}";

            // Ends because the taken set is finite and each pass tries a new number.
            while (fieldAliases.Contains(proposedAlias))
            {
                proposedAlias = $"Field{++fieldNumber}";
            }

            return proposedAlias;
        }

        /// <summary>
        /// Upgrading consists only of the normalization done by Validate.
        /// </summary>
        public void Upgrade()
        {
            Validate();
        }

        /// <summary>
        /// Normalizes in place, table by table and field by field in list order, so an alias
        /// assigned to one field counts as taken for the fields after it. Tables must not be null.
        /// </summary>
        public void Validate()
        {
            foreach (var table in Tables)
            {
                // A blank table alias falls back to the table name.
                if (table.Alias == null || String.IsNullOrWhiteSpace(table.Alias))
                {
                    table.Alias = table.Name;
                }

                foreach (var field in table.Fields)
                {
                    // Overwrites each field's table name so that it always matches the table that
                    // contains it.
                    field.TableName = table.Name;
                    // Column names are trimmed, and blank ones become null so that NextFieldAlias
                    // falls back to FieldN names.
                    field.ColumnName = field.ColumnName?.Trim();

                    if (String.IsNullOrWhiteSpace(field.ColumnName))
                    {
                        field.ColumnName = null;
                    }

                    if (String.IsNullOrWhiteSpace(field.Alias))
                    {
                        // Taken aliases are those of the table's other fields, excluded by
                        // reference because DbField does not override object.Equals; blank aliases
                        // of later fields are in this list too. Example: column " Temp " becomes
                        // "Temp" and, if no other field already has that alias, becomes the alias
                        // as well.
                        field.Alias = NextFieldAlias(field.ColumnName, table.Fields.Except(new[] { field }).Select(x => x.Alias));
                    }
                }
            }
        }

        /// <summary>
        /// Detail table: a long key Id, a required long RecordId stored under the master record id
        /// constant, and a required Time. All three are system fields, and DisplayName is left
        /// null.
        /// </summary>
        private static DbTable GetDefaultDetailsTable()
        {
            return new DbTable()
            {
                Name = DetailTable.TableName,
                Alias = DetailTable.TableName,
                Fields =
                {
                    new DbField()
                    {
                        Id = DetailTable.IdFieldId,
                        TableName = DetailTable.TableName,
                        ColumnName = "Id",
                        Alias = "Id",
                        DataType = DataType.Long,
                        IsSystem = true,
                        IsKey = true
                    },
                    new DbField()
                    {
                        Id = DetailTable.MasterRecordIdFieldId,
                        TableName = DetailTable.TableName,
                        ColumnName = "RecordId",
                        Alias = "RecordId",
                        DataType = DataType.Long,
                        IsSystem = true,
                        IsNotNull = true
                    },
                    new DbField()
                    {
                        Id = DetailTable.TimeFieldId,
                        TableName = DetailTable.TableName,
                        ColumnName = "Time",
                        Alias = "Time",
                        DataType = DataType.DateTime,
                        IsSystem = true,
                        IsNotNull = true
                    },
                }
            };
        }

        /// <summary>
        /// Master table: a long key Id, a text DataChannel flagged as a reference, a required
        /// StartTime and an optional EndTime, all system fields.
        /// </summary>
        private static DbTable GetDefaultMasterTable()
        {
            return new DbTable()
            {
                Name = MasterTable.TableName,
                Alias = MasterTable.TableName,
                Fields =
                {
                    new DbField()
                    {
                        Id = MasterTable.IdFieldId,
                        TableName = MasterTable.TableName,
                        ColumnName = "Id",
                        Alias = "Id",
                        DataType = DataType.Long,
                        IsSystem = true,
                        IsKey = true
                    },
                    new DbField()
                    {
                        Id = MasterTable.DataChannelFieldId,
                        TableName = MasterTable.TableName,
                        ColumnName = "DataChannel",
                        Alias = "DataChannel",
                        DataType = DataType.Text,
                        IsSystem = true,
                        IsReference = true
                    },
                    new DbField()
                    {
                        Id = MasterTable.StartTimeFieldId,
                        TableName = MasterTable.TableName,
                        ColumnName = "StartTime",
                        Alias = "StartTime",
                        DataType = DataType.DateTime,
                        IsSystem = true,
                        IsNotNull = true
                    },
                    new DbField()
                    {
                        Id = MasterTable.EndTimeFieldId,
                        TableName = MasterTable.TableName,
                        ColumnName = "EndTime",
                        Alias = "EndTime",
                        DataType = DataType.DateTime,
                        IsSystem = true
                    },
                }
            };
        }
    }
}
