/*
 * Read-only, case-insensitive index of storage fields, built from a whole schema or from a single
 * table. Each field is keyed by its id. When both the table and the field have a non-empty alias,
 * it is also keyed by "TableAlias.FieldAlias", so one field can sit under two keys and Count can
 * exceed the number of fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace IxriVex.Serialization
{
    public class DbFieldLookup : IReadOnlyDictionary<string, DbField>
    {
        private readonly Dictionary<string, DbField> _fields;

        /// <summary>
        /// Add throws if two fields share an id or a qualified alias, compared ignoring case, even
        /// when they are in different tables.
        /// </summary>
        public DbFieldLookup(DbSchema dbSchema)
        {
            _fields = new Dictionary<string, DbField>(StringComparer.OrdinalIgnoreCase);

            foreach (var table in dbSchema.Tables)
            {
                foreach (var field in table.Fields)
                {
                    _fields.Add(field.Id, field);

                    // Example: table alias "Record" and field alias "StartTime" add the key
                    // "Record.StartTime", which a lookup of "record.starttime" also matches.
                    if (!String.IsNullOrEmpty(table.Alias) && !String.IsNullOrEmpty(field.Alias))
                    {
                        _fields.Add($"{table.Alias}.{field.Alias}", field);
                    }
                }
            }
        }
        /// <summary>
        /// Same rules as the schema constructor, applied to one table; a duplicate key still
        /// throws.
        /// </summary>
        public DbFieldLookup(DbTable dbTable)
        {
            _fields = new Dictionary<string, DbField>(StringComparer.OrdinalIgnoreCase);


            foreach (var field in dbTable.Fields)
            {
                _fields.Add(field.Id, field);

                if (!String.IsNullOrEmpty(dbTable.Alias) && !String.IsNullOrEmpty(field.Alias))
                {
                    _fields.Add($"{dbTable.Alias}.{field.Alias}", field);
                }
            }
        }

        public IEnumerable<string> Keys => _fields.Keys;
        public IEnumerable<DbField> Values => _fields.Values;
        public int Count => _fields.Count;
        /// <summary>
        /// The indexer throws KeyNotFoundException for an unknown key; use TryGetValue when a miss
        /// is expected.
        /// </summary>
        public DbField this[string key] => _fields[key];
        public bool ContainsKey(string key) => _fields.ContainsKey(key);
        public bool TryGetValue(string key, out DbField value) => _fields.TryGetValue(key, out value);
        public IEnumerator<KeyValuePair<string, DbField>> GetEnumerator() => _fields.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _fields.GetEnumerator();
    }
}
