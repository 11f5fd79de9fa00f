/*
 * Builds a lookup from a table's field ids and aliases to its fields, keeping the table alongside
 * it.
 */
using System;
using System.Collections.Generic;
using IxriVex.Serialization;

namespace IxriVex
{
    public class DbTableLookup
    {
        public DbTableLookup(DbTable dbTable)
        {
            DbTable = dbTable;
            // Keys compare ignoring case; a later field with the same id or alias overwrites the
            // earlier entry.
            var fieldManager = new Dictionary<string, DbField>(StringComparer.OrdinalIgnoreCase);
            foreach (var field in dbTable.Fields)
            {
                fieldManager[field.Id] = field;
                if (!string.IsNullOrEmpty(field.Alias))
                {
                    fieldManager[field.Alias] = field;
                }
            }
            Fields = fieldManager;
        }

        public DbTable DbTable { get; }

        public Dictionary<string, DbField> Fields { get; }

        public string Alias { get; }
    }
}
